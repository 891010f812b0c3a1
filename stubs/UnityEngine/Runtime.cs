// Stand-in for the Unity engine, written for this project: time, input, logging, scenes and the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space, Escape, R, Alpha1, Alpha2, UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D
    }

    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            // Keys give -1, 0 or 1 at once, where Unity eases keyboard axes toward those values;
            // any name other than Horizontal reads the vertical keys, while Unity throws for an
            // axis it does not know.
            return axisName == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A) : Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
        }

        static float Axis(KeyCode arrow, KeyCode letter)
        {
            return held.Contains(arrow) || held.Contains(letter) ? 1 : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // An editor gizmo in Unity: nothing to draw here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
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

    // What Unity's editor and player do: holds the scene, runs the frame loop and reads the typed commands.
    public static class Host
    {
        public static Action[] scenes;
        public static string[] layers = new string[32];
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static int sceneToLoad = -1;
        static readonly List<Routine> routines = new List<Routine>();
        static double clock;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        // Builds scene index in place of the one there, then wakes it.
        public static void Load(int index)
        {
            sceneToLoad = -1;
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            scenes[index]();
            Components<MonoBehaviour>().ForEach(b => Send(b, "Awake"));
            StartNew();
        }

        // Keeps an object and its children out of the scene, as a prefab to copy.
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            prefab.transform.children.ForEach(child => Prefab(child.gameObject));
        }

        // Fills a [SerializeField] field by name, as Unity's inspector does.
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        public static void Run(TextReader input)
        {
            for (string line = input.ReadLine(); line != null; line = input.ReadLine())
            {
                Command(line);
            }
        }

        public static void Command(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            if (line.Trim() == "look")
            {
                Look();
            }
            else if (words[0] == "click" && words.Length > 1)
            {
                Click(string.Join(" ", words, 1, words.Length - 1));
            }
            else if (!Play(words))
            {
                Console.WriteLine("Cannot read: " + line);
            }
        }

        static bool Play(string[] words)
        {
            HashSet<KeyCode> keys = new HashSet<KeyCode>();
            for (int i = 1; i < words.Length; i++)
            {
                if (!Enum.TryParse(words[i], true, out KeyCode key) || !Enum.IsDefined(key))
                {
                    return false;
                }
                keys.Add(key);
            }
            if (!float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                return false;
            }
            Input.held = keys;
            Input.down = keys;
            for (int frame = (int)Math.Round(seconds / 0.02); frame > 0; frame--)
            {
                Frame();
                Input.down = new HashSet<KeyCode>();
            }
            Input.held = new HashSet<KeyCode>();
            return true;
        }

        // Clicks the button on the named object; the click is taken in a frame of its own.
        static void Click(string name)
        {
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null)
            {
                Console.WriteLine("No button: " + name);
                return;
            }
            button.onClick.Invoke();
            Frame();
        }

        static void Look()
        {
            foreach (GameObject o in objects.FindAll(o => o.activeSelf))
            {
                Vector3 p = o.transform.position;
                string line = FormattableString.Invariant($"{o.name} ({p.x:0.00}, {p.y:0.00})");
                line += o.GetComponent<Text>() == null ? "" : " \"" + o.GetComponent<Text>().text + "\"";
                line += o.GetComponent<Animator>()?.state == null ? "" : " playing " + o.GetComponent<Animator>().state;
                line += o.GetComponent<Renderer>()?.enabled == false ? " hidden" : "";
                Console.WriteLine(line);
            }
        }

        static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            StartNew();
            List<MonoBehaviour> behaviours = Components<MonoBehaviour>();
            // FixedUpdate and the physics step run once per frame whenever time moves, at any
            // scale, while Unity runs them in proportion to scaled time.
            if (Time.timeScale > 0)
            {
                behaviours.ForEach(b => Send(b, "FixedUpdate"));
                Physics2D.Step();
            }
            behaviours.ForEach(b => Send(b, "Update"));
            foreach (Routine routine in routines.ToArray())
            {
                routine.wait -= Time.deltaTime;
                // Routines keep running while their owner is hidden, whereas Unity stops a
                // script's coroutines when its object is deactivated.
                if (routine.owner.gameObject.destroyed || routine.wait <= 0.0001f && !Advance(routine))
                {
                    routines.Remove(routine);
                }
            }
            behaviours.ForEach(b => Send(b, "LateUpdate"));
            doomed.ForEach(Remove);
            doomed.Clear();
            if (sceneToLoad >= 0)
            {
                Load(sceneToLoad);
            }
        }

        static void StartNew()
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().FindAll(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            o.transform.children.ForEach(child => Remove(child.gameObject));
        }

        // The components of type T on the scene's active objects.
        internal static List<T> Components<T>()
        {
            List<T> found = new List<T>();
            objects.FindAll(o => o.activeSelf).ForEach(o => found.AddRange(o.components.OfType<T>()));
            return found;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            routine.wait = routine.body.Current is WaitForSeconds wait ? wait.seconds : 0;
            return true;
        }

        // Calls a message by name on a script of an active object that is still there, private methods too;
        // like Unity, an exception in a script is logged and the game goes on.
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour?.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                if (method != null && behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed)
                {
                    method.Invoke(behaviour, args);
                }
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            // The load happens at the end of the current frame, and old objects get no OnDestroy;
            // Unity finishes the load in the next frame and sends OnDestroy.
            Host.sceneToLoad = sceneBuildIndex;
        }
    }
}
