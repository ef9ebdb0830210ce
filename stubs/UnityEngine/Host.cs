// A plain stand-in for the Unity engine: the frame loop, scenes, coroutines, deferred destroys and
// box contacts, with the small host side that registers scene builders, runs frames and reads the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static bool quit;

        class LoadedScene
        {
            public string name;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
            public bool stopped;
        }

        static readonly List<string> buildOrder = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<LoadedScene> scenes = new List<LoadedScene>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
        static readonly List<Action> pending = new List<Action>();
        static HashSet<(BoxShape, BoxShape)> touching = new HashSet<(BoxShape, BoxShape)>();
        static LoadedScene building;
        static int frame;

        public static void Reset()
        {
            buildOrder.Clear();
            builders.Clear();
            scenes.Clear();
            routines.Clear();
            doomed.Clear();
            pending.Clear();
            touching.Clear();
            frame = 0;
            quit = false;
            Time.now = 0;
            Time.timeScale = 1f;
            Input.Reset();
            Random.InitState(0);
        }

        // Scenes take build indexes in the order that they are added.
        public static void AddScene(string name, Action build)
        {
            buildOrder.Add(name);
            builders[name] = build;
        }

        // Takes an object out of the scene, to be copied by Instantiate.
        public static GameObject Prefab(GameObject obj)
        {
            Unroot(obj);
            return obj;
        }

        public static IEnumerable<string> Scenes()
        {
            return scenes.Select(s => s.name);
        }

        // Every object of the loaded scenes, active or not, parents before their children.
        public static List<GameObject> Objects()
        {
            var all = new List<GameObject>();
            foreach (LoadedScene scene in scenes)
            {
                foreach (GameObject root in scene.roots)
                {
                    Collect(root.transform, all);
                }
            }
            return all;
        }

        public static GameObject Find(string name)
        {
            return Objects().FirstOrDefault(o => o.name == name);
        }

        public static void Load(string name)
        {
            SceneManager.LoadScene(name);
            ApplyLoads();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0 && !quit; i--)
            {
                Frame();
            }
        }

        /// <summary>
        /// This loop sends no LateUpdate, unlike Unity. FixedUpdate runs exactly once per frame
        /// rather than as often as the elapsed time needs.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.now += Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                {
                    Wake(behaviour);
                    behaviour.started = true;
                    Send(behaviour, "Start", null);
                }
            }
            Call("FixedUpdate");
            Step();
            Call("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.stopped && routine.frame < frame && Time.now >= routine.until - 1e-6)
                {
                    Advance(routine);
                }
            }
            foreach (var death in doomed.ToList())
            {
                if (Time.now >= death.at - 1e-6)
                {
                    doomed.Remove(death);
                    Remove(death.obj);
                }
            }
            ApplyLoads();
            Input.EndFrame();
        }

        public static void ApplyLoads()
        {
            List<Action> loads = pending.ToList();
            pending.Clear();
            foreach (Action load in loads)
            {
                load();
            }
        }

        internal static void Load(string name, bool additive)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (!additive)
            {
                pending.Clear();
            }
            pending.Add(() =>
            {
                if (!additive)
                {
                    scenes.ToList().ForEach(Unload);
                }
                var scene = new LoadedScene { name = name };
                scenes.Add(scene);
                building = scene;
                builders[name]();
                building = null;
                scene.roots.ToList().ForEach(Awake);
                SceneManager.Loaded(name, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
            });
        }

        internal static void Load(int buildIndex)
        {
            Load(buildOrder[buildIndex], false);
        }

        internal static void Unload(string name)
        {
            pending.Add(() => scenes.Where(s => s.name == name).ToList().ForEach(Unload));
        }

        internal static string ActiveScene()
        {
            return scenes.Count > 0 ? scenes[0].name : "";
        }

        internal static void Register(GameObject obj)
        {
            (building ?? scenes.FirstOrDefault())?.roots.Add(obj);
        }

        internal static void Unroot(GameObject obj)
        {
            scenes.ForEach(s => s.roots.Remove(obj));
        }

        internal static void Awake(GameObject obj)
        {
            var all = new List<GameObject>();
            Collect(obj.transform, all);
            foreach (GameObject each in all.Where(o => o.activeInHierarchy))
            {
                each.GetComponents<MonoBehaviour>().ToList().ForEach(Wake);
            }
        }

        internal static void Destroy(GameObject obj, float delay)
        {
            doomed.Add((obj, Time.now + delay));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine routine in routines.Where(r => r.owner == owner))
            {
                routine.stopped = true;
            }
            routines.RemoveAll(r => r.stopped);
        }

        static void Advance(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more || routine.stopped)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            // Any yielded value other than WaitForSeconds, a nested IEnumerator included, waits
            // just one frame. Unity instead runs a yielded coroutine to its end before resuming.
            routine.until = routine.body.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }

        static void Collect(Transform transform, List<GameObject> all)
        {
            all.Add(transform.gameObject);
            foreach (Transform child in transform.children)
            {
                Collect(child, all);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started && b.enabled))
            {
                Send(behaviour, message, null);
            }
        }

        static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake", null);
            }
        }

        // Calls a message, private or not, as the engine does; an exception is logged, not thrown.
        static void Send(Component target, string message, object argument)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// Removing an object stops its coroutines but sends no OnDisable or OnDestroy, unlike
        /// Unity.
        /// </summary>
        static void Remove(GameObject obj)
        {
            obj.transform.parent?.children.Remove(obj.transform);
            Unroot(obj);
            Stop(obj);
        }

        static void Stop(GameObject obj)
        {
            foreach (Component component in obj.components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    StopCoroutines(behaviour);
                }
            }
            foreach (Transform child in obj.transform.children)
            {
                Stop(child.gameObject);
            }
        }

        static void Unload(LoadedScene scene)
        {
            scenes.Remove(scene);
            scene.roots.ForEach(Stop);
        }

        // Moves the bodies, then sends the messages of the contacts that began in this step.
        static void Step()
        {
            List<GameObject> live = Objects().Where(o => o.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in live.SelectMany(o => o.GetComponents<Rigidbody2D>()))
            {
                body.Step(Time.fixedDeltaTime);
            }
            var now = new HashSet<(BoxShape, BoxShape)>();
            Contacts(live.SelectMany(o => o.GetComponents<Collider2D>()).ToList<BoxShape>(), now, "OnTriggerEnter2D", "OnCollisionEnter2D");
            Contacts(live.SelectMany(o => o.GetComponents<Collider>()).ToList<BoxShape>(), now, "OnTriggerEnter", null);
            touching = now;
        }

        /// <summary>
        /// Only Enter messages are sent, once when a pair starts to overlap. Unlike Unity, there
        /// are no Stay or Exit messages, and overlaps ignore rotation.
        /// </summary>
        static void Contacts(List<BoxShape> boxes, HashSet<(BoxShape, BoxShape)> now, string trigger, string collision)
        {
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxShape a = boxes[i];
                    BoxShape b = boxes[j];
                    bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    if (a.gameObject == b.gameObject || !moving || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, trigger, b);
                        SendAll(b.gameObject, trigger, a);
                    }
                    else if (collision != null)
                    {
                        SendAll(a.gameObject, collision, new Collision2D { gameObject = b.gameObject });
                        SendAll(b.gameObject, collision, new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
        }

        static void SendAll(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
            {
                Send(behaviour, message, argument);
            }
        }
    }
}
