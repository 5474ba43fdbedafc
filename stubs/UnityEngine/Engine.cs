// Stand-in for Unity's player loop. The host (the example, the tests) registers its scenes,
// loads one and calls Frame or Run: nothing runs frames by itself. Messages go to the
// scripts by name, as Unity sends them. Not the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by a fixed 1/60 s here, while Unity's frame time varies from
        /// frame to frame.
        /// </summary>
        public const float deltaTime = 1f / 60f;
        public static readonly List<Action> scenes = new List<Action>();
        public static readonly List<string> log = new List<string>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int frame;
        public static float time;

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static bool loading, mouseUp;
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<Action> later = new List<Action>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool tapped;

        /// <summary>Empties the world and points persistentDataPath (and PlayerPrefs) at dataPath.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            scenes.Clear();
            log.Clear();
            invokes.Clear();
            loads.Clear();
            doomed.Clear();
            coroutines.Clear();
            later.Clear();
            contacts.Clear();
            frame = 0;
            time = 0;
            tapped = false;
            mouseUp = false;
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
            AdColony.Ads.Clear();
            AppLovinManager.instance = new AppLovinManager();
        }

        public static void Log(string message)
        {
            log.Add(message);
            Console.WriteLine(message);
        }

        /// <summary>A released tap, seen by Input.GetMouseButtonUp(0) in the next frame.</summary>
        public static void Tap()
        {
            tapped = true;
        }

        /// <summary>Runs on the next frame: how the services answer.</summary>
        public static void Later(Action action)
        {
            later.Add(action);
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / deltaTime); i > 0; i--) Frame();
        }

        public static void LoadScene(int index)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) Kill(g);
            loading = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray())
            {
                if (g.activeSelf) Walk(g, true);
            }
        }

        /// <summary>
        /// A frame here sends Start, Update and LateUpdate but never FixedUpdate, which Unity sends
        /// on its own fixed step.
        /// </summary>
        public static void Frame()
        {
            frame++;
            time = frame * deltaTime;
            mouseUp = tapped;
            tapped = false;

            foreach (MonoBehaviour b in Behaviours().ToList())
            {
                if (!b.started && b.isEnabled && !b.gameObject.dying)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }

            List<Action> answers = later;
            later = new List<Action>();
            foreach (Action answer in answers) Guard(answer);

            Physics();
            Message("Update");

            foreach (Pending p in invokes.Where(p => p.due <= time + 1e-4f).OrderBy(p => p.due).ToList())
            {
                if (invokes.Remove(p) && p.owner) Send(p.owner, p.method);
            }

            StepCoroutines(false);
            Message("LateUpdate");
            StepCoroutines(true);

            foreach (Object o in doomed.ToArray()) Kill(o);
            doomed.Clear();

            foreach (AsyncOperation op in loads.ToArray())
            {
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                LoadScene(op.scene);
                op.isDone = true;
            }
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => g.activeInHierarchy);
        }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToArray())
            {
                foreach (GameObject d in Tree(child.gameObject)) yield return d;
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components).OfType<MonoBehaviour>();
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour b in Behaviours().ToList())
            {
                if (b.started && b.isEnabled) Send(b, name);
            }
        }

        internal static void Send(MonoBehaviour target, string name, params object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method != null) Guard(() => method.Invoke(target, args));
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Log("Exception: " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (b.isEnabled) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            b.isEnabled = true;
            Send(b, "OnEnable");
        }

        internal static void Walk(GameObject g, bool on, bool top = false)
        {
            if (!top && !g.activeSelf) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (on) Enable(b);
                else if (b.isEnabled)
                {
                    b.isEnabled = false;
                    Send(b, "OnDisable");
                }
            }
            foreach (Transform child in g.transform.children.ToArray()) Walk(child.gameObject, on);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject g) g.dying = true;
            doomed.Add(obj);
        }

        /// <summary>
        /// Killing sends OnDisable to active behaviours but never OnDestroy, and a component
        /// removed on its own gets neither, while Unity sends OnDestroy to destroyed scripts.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) Walk(g, false, true);
                foreach (GameObject d in Tree(g).ToList())
                {
                    objects.Remove(d);
                    d.destroyed = true;
                    foreach (Component c in d.components) c.destroyed = true;
                }
                g.transform.SetParent(null);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Only overlapping BoxCollider2D pairs are checked, with no rigidbody needed, and only
        /// OnCollisionEnter2D is sent, while Unity also sends OnCollisionStay2D and
        /// OnCollisionExit2D.
        /// </summary>
        static void Physics()
        {
            List<BoxCollider2D> boxes = Live().SelectMany(g => g.components).OfType<BoxCollider2D>().ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
            contacts = now;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = frame;
            Guard(() =>
            {
                c.done = true;
                if (c.routine.MoveNext())
                {
                    c.wait = c.routine.Current;
                    c.done = false;
                }
            });
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    continue;
                }
                // Any yielded value other than WaitForEndOfFrame or a Coroutine resumes on the
                // next frame, so a yielded AsyncOperation does not wait for isDone here as it does
                // in Unity.
                if ((c.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (c.wait is Coroutine inner && !inner.done) continue;
                if (!endOfFrame && c.frame == frame) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
        internal int frame;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone;
        internal int scene;
    }
}
