/*
 * Turns each command into input state, frame runs, reflected button calls, scene loads or a
 * printout of the active objects. Host runs the frames, so a key pressed with down is only read
 * during the next run, and GetKeyDown sees it in that run's first frame only. A bad number or a
 * missing argument prints a message and reading goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: does the host's part. Registers the scenes, loads build index 0, then plays the game
// from typed commands, one a line, until the input ends or the game quits.
public static class Program
{
    public static void Main()
    {
        // Makes float.Parse and the number formats in Show use a decimal point, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene: " + scene.name);
        SceneManager.LoadScene(0);
        // Host queues scene builds and runs them only in ApplyLoads, so this builds scene 0 before
        // any command is read.
        Host.ApplyLoads();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // Only the first space splits, so "load Level 3" keeps rest "Level 3". An empty line
            // gives the name "", which does nothing.
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            try
            {
                Command(words[0], rest, rest.Split(' '));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("bad command: " + line);
            }
        }
    }

    static void Command(string name, string rest, string[] values)
    {
        switch (name)
        {
            case "run":
                // Runs round(seconds / 0.02) frames, so "run 1" is 50 frames.
                Host.Run(float.Parse(rest));
                break;
            case "axis":
                Input.SetAxis(values[0], float.Parse(values[1]));
                break;
            case "down":
                Input.Press(rest);
                break;
            case "up":
                Input.Release(rest);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(values[0]), float.Parse(values[1]), 0f);
                break;
            case "click":
                Click(rest);
                break;
            case "load":
                Host.Load(rest);
                break;
            case "show":
                Show();
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: run SECONDS, axis NAME VALUE, down KEY, up KEY, mouse X Y, click METHOD, load NAME, show");
                break;
        }
    }

    // A UI button: calls the method on every active behaviour that has it.
    static void Click(string method)
    {
        // Activity is checked as each object is reached, so an object that an earlier call
        // switches on is called too. Disabled behaviours are not skipped.
        foreach (GameObject obj in Host.Objects().Where(o => o.activeInHierarchy))
        {
            foreach (MonoBehaviour behaviour in obj.GetComponents<MonoBehaviour>())
            {
                // Finds only public methods without parameters. A name that matches none is
                // skipped silently.
                behaviour.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(behaviour, null);
            }
        }
    }

    static void Show()
    {
        Console.WriteLine("scenes: " + string.Join(", ", Host.Scenes()));
        foreach (GameObject obj in Host.Objects().Where(o => o.activeInHierarchy))
        {
            Vector3 position = obj.transform.position;
            string text = $"  {obj.name} [{obj.tag}] at ({position.x:0.00}, {position.y:0.00}) turned {obj.transform.rotation.eulerAngles.z:0.0}";
            foreach (Slider slider in obj.GetComponents<Slider>())
            {
                text += $", slider {slider.value:0.000}";
            }
            foreach (Text label in obj.GetComponents<Text>())
            {
                text += $", text \"{label.text}\"";
            }
            foreach (AudioSource source in obj.GetComponents<AudioSource>())
            {
                text += $", audio {source.clip?.name ?? "none"} {(source.isPlaying ? "playing" : "stopped")}{(source.loop ? " looped" : "")}";
            }
            Console.WriteLine(text);
        }
    }
}
