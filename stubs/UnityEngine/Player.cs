// Stand-in for the Unity engine's player: scenes, the frame loop in pace with real time, coroutines,
// and typed commands on standard input in place of touches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameStep = 1f / 30f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyQueue = new HashSet<GameObject>();
        internal static readonly Dictionary<string, Func<GameObject>> resources = new Dictionary<string, Func<GameObject>>();
        internal static string levelToLoad;
        private static readonly Dictionary<string, System.Action> s_scenes = new Dictionary<string, System.Action>();
        private static readonly List<(MonoBehaviour owner, Stack<IEnumerator> stack)> s_coroutines = new List<(MonoBehaviour, Stack<IEnumerator>)>();
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();
        private static double s_nextFrame;
        private static List<Component> s_awaiting;

        public static void RegisterScene(string name, System.Action build) { s_scenes[name] = build; }
        public static void RegisterResource(string name, Func<GameObject> build) { resources[name] = build; }

        /// <summary>Runs a builder; the components it adds wake once all of them are in place.</summary>
        internal static T Build<T>(Func<T> build)
        {
            var outer = s_awaiting;
            var added = s_awaiting = new List<Component>();
            var result = build();
            s_awaiting = outer;
            foreach (var component in added)
            {
                Call(component, "Awake", null);
            }
            return result;
        }

        internal static void Awake(Component component)
        {
            if (s_awaiting != null) s_awaiting.Add(component);
            else Call(component, "Awake", null);
        }

        /// <summary>Sends a message to a component, private methods included; an error is logged, as the engine does.</summary>
        internal static object Call(Component component, string methodName, object value)
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("error: " + e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = (owner, new Stack<IEnumerator>(new[] { routine }));
            if (Resume(coroutine)) s_coroutines.Add(coroutine);
        }

        /// <summary>Runs a coroutine to its next yield; a WWW waits until done, an IEnumerator runs first.</summary>
        private static bool Resume((MonoBehaviour owner, Stack<IEnumerator> stack) coroutine)
        {
            var stack = coroutine.stack;
            while (stack.Count > 0 && !coroutine.owner.destroyed)
            {
                var top = stack.Peek();
                if (top.Current is WWW www && !www.isDone) return true;
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e);
                    return false;
                }
                if (!more) stack.Pop();
                else if (top.Current is IEnumerator inner) stack.Push(inner);
                else return true;
            }
            return false;
        }

        /// <summary>One frame: Start, Update, the coroutines started before it, LateUpdate, then destroys and the scene load.</summary>
        public static void Frame()
        {
            Time.time += FrameStep;
            var coroutines = s_coroutines.ToList();
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                if (Call(behaviour, "Start", null) is IEnumerator routine) StartCoroutine(behaviour, routine);
            }
            behaviours.ForEach(b => Call(b, "Update", null));
            foreach (var coroutine in coroutines)
            {
                if (!Resume(coroutine)) s_coroutines.Remove(coroutine);
            }
            behaviours.ForEach(b => Call(b, "LateUpdate", null));
            foreach (var gameObject in destroyQueue.ToList()) Remove(gameObject);
            destroyQueue.Clear();
            if (levelToLoad != null)
            {
                var name = levelToLoad;
                levelToLoad = null;
                objects.ToList().ForEach(Remove);
                s_coroutines.Clear();
                Console.WriteLine("scene " + name);
                Build(() => { s_scenes[name](); return 0; });
            }
            s_nextFrame = Math.Max(s_nextFrame + FrameStep, s_clock.Elapsed.TotalSeconds);
            var ahead = s_nextFrame - s_clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }

        private static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
            gameObject.transform.children.ToList().ForEach(t => Remove(t.gameObject));
        }

        /// <summary>The active object of that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>Plays typed commands, one a line, until quit or the end of input.</summary>
        public static void Run(TextReader input)
        {
            Frame();
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                Command(line);
            }
        }

        public static void Command(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            if (words.Length == 0) return;
            var target = words.Length > 1 ? Find(words[1]) : null;
            switch (words[0])
            {
                case "wait":
                    for (var t = 0f; t < Number(1); t += FrameStep) Frame();
                    break;
                case "click":
                    if (!Touchable(target, words[1])) break;
                    target.SendMessage("OnPress", true);
                    target.SendMessage("OnPress", false);
                    target.SendMessage("OnClick");
                    break;
                case "drag":
                    if (!Touchable(target, words[1])) break;
                    UICamera.lastTouchPosition = new Vector2(Number(2), Number(3));
                    target.SendMessage("OnPress", true);
                    const int steps = 4;
                    for (var i = 0; i <= steps; i++)
                    {
                        var last = UICamera.lastTouchPosition;
                        UICamera.lastTouchPosition = new Vector2(Number(2) + (Number(4) - Number(2)) * i / steps, Number(3) + (Number(5) - Number(3)) * i / steps);
                        target.SendMessage("OnDrag", (Vector2)((Vector3)UICamera.lastTouchPosition - last));
                        Frame();
                    }
                    target.SendMessage("OnPress", false);
                    break;
                case "slide":
                    target.GetComponent<UISlider>().value = Number(2);
                    break;
                case "mouse":
                    Input.mouseButton = words[1] == "down";
                    break;
                case "screen":
                    Screen.width = (int)Number(1);
                    Screen.height = (int)Number(2);
                    break;
                case "show":
                    foreach (var o in objects.Where(o => o.activeInHierarchy))
                    {
                        var path = o.name;
                        for (var p = o.transform.parent; p != null; p = p.parent) path = p.gameObject.name + "/" + path;
                        Console.WriteLine(string.Join(" ", o.components.Select(c => c.Describe()).Where(d => d != null).Prepend(path)));
                    }
                    break;
                default:
                    Console.WriteLine("commands: wait S, click NAME, drag NAME X1 Y1 X2 Y2, slide NAME V, mouse down|up, screen W H, show, quit");
                    break;
            }
        }

        /// <summary>A touch needs an active object with an enabled collider.</summary>
        private static bool Touchable(GameObject target, string name)
        {
            if (target?.GetComponent<Collider>()?.enabled == true) return true;
            Console.WriteLine("nothing to touch: " + name);
            return false;
        }
    }
}
