// A plain stand-in for the Unity engine: time, input, log, camera, audio state and waits.
// Input is set by the host; audio only records what would play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        internal static double now;

        /// <summary>
        /// Every frame lasts exactly fixedDeltaTime times timeScale, unlike Unity, where deltaTime
        /// is the measured frame time.
        /// </summary>
        public static float deltaTime
        {
            get { return fixedDeltaTime * timeScale; }
        }

        public static float time
        {
            get { return (float)now; }
        }
    }

    public enum KeyCode
    {
        Space,
        Escape,
        A,
        D
    }

    public static class Input
    {
        public static Vector3 mousePosition = new Vector3(960f, 540f, 0f);
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> pressed = new HashSet<string>();

        /// <summary>
        /// Gives the value the host set, with no smoothing, and 0 for an axis never set. Unity, by
        /// contrast, smooths keyboard axes and throws for an axis not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key.ToString());
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key.ToString());
        }

        public static bool GetButtonDown(string buttonName)
        {
            return pressed.Contains(buttonName);
        }

        // Host side: hold an axis, press or release a key or button by name.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void Press(string key)
        {
            held.Add(key);
            pressed.Add(key);
        }

        public static void Release(string key)
        {
            held.Remove(key);
        }

        internal static void EndFrame()
        {
            pressed.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            pressed.Clear();
            mousePosition = new Vector3(960f, 540f, 0f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.quit = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Orthographic, half-height 5 world units, on a 1920x1080 screen.
    public class Camera : Component
    {
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float unitsPerPixel = 10f / 1080f;
            return new Vector3(centre.x + (position.x - 960f) * unitsPerPixel, centre.y + (position.y - 540f) * unitsPerPixel, 0f);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// The flag stays true until Stop is called, unlike Unity, where a clip that does not loop
        /// stops playing at its end.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    // Mass 1; each physics step moves the body by its velocity. No collision response.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        Vector2 force;

        public Vector2 position
        {
            get { return transform.position; }
        }

        public float rotation
        {
            get { return transform.rotation.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, value)); }
        }

        /// <summary>
        /// Moves the body at once, unlike Unity, which moves it during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 target)
        {
            transform.position = target;
        }

        public void AddForce(Vector2 amount, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += amount;
            }
            else
            {
                force += amount;
            }
        }

        internal void Step(float dt)
        {
            velocity += (new Vector2(0f, -9.81f) * gravityScale + force) * dt;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    // Colliders are boxes of the given size centred on their object.
    public class BoxShape : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(BoxShape other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return MathF.Abs(a.x - b.x) * 2f < size.x + other.size.x && MathF.Abs(a.y - b.y) * 2f < size.y + other.size.y;
        }
    }

    public class Collider2D : BoxShape
    {
    }

    public class Collider : BoxShape
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
