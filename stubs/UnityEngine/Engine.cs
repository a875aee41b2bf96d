// Stand-in for the Unity 4 engine: the player loop and its host side. The host (Play) resets it,
// gives it a scene builder, steps frames of 0.02 s and hands it pointer and key input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Frame = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> touching = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int levelToLoad = -1;
        internal static bool quit;
        static bool down, wasDown;
        static Vector3 pointer, lastPointer;
        static GameObject pressed;
        static double clock;
        static bool running;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        public static Action<int> SceneBuilder;
        public static bool Quit { get { return quit; } }
        public static IEnumerable<GameObject> Roots { get { return objects.Where(g => g.transform.parent == null).ToList(); } }

        public static void Reset()
        {
            objects.Clear(); doomed.Clear(); routines.Clear(); touching.Clear();
            Resources.assets.Clear(); PlayerPrefs.values.Clear();
            Time.time = 0f; clock = 0; running = false; Time.timeScale = 1f; AudioListener.pause = false;
            levelToLoad = -1; quit = false; down = wasDown = false; pressed = null;
        }

        public static void Load(int level)
        {
            foreach (GameObject g in objects) Kill(g);
            objects.Clear(); doomed.Clear(); routines.Clear(); touching.Clear();
            Application.loadedLevel = level;
            Console.WriteLine("level " + level);
            SceneBuilder(level);
        }

        public static void Press(float x, float y) { down = true; Move(x, y); }
        public static void Move(float x, float y) { pointer = new Vector3(x, y, 0f); }
        public static void Release() { down = false; }
        public static void Key(KeyCode key) { Input.keyDown = key; }

        // One frame: Start, bodies and contacts, input, Update, coroutines, due destroys, level load.
        public static void Step()
        {
            // The first frame has no frame before it, so no time passes in it.
            Time.deltaTime = running ? Frame * Time.timeScale : 0f;
            Time.time = (float)(clock += Time.deltaTime);
            running = true;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            // Bodies only fall and drift, with gravity of 9.81 times gravityScale. A solid contact
            // sends OnCollisionEnter2D but neither stops nor pushes them, unlike Unity, whose
            // physics keeps solid colliders apart.
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            Contacts();
            Pointer();
            foreach (MonoBehaviour b in Behaviours()) if (!b.destroyed) Call(b, "Update", null);
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed) routines.Remove(r);
                else if (Time.time >= r.resumeAt) Resume(r);
            }
            foreach (KeyValuePair<Object, float> d in doomed.Where(d => Time.time >= d.Value).ToList())
            {
                doomed.Remove(d);
                Destroy(d.Key);
            }
            Input.keyDown = KeyCode.None;
            wasDown = down;
            lastPointer = pointer;
            if (levelToLoad >= 0)
            {
                int level = levelToLoad;
                levelToLoad = -1;
                Load(level);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            // A routine begun through Run during Start or Update that yields anything but
            // WaitForSeconds is resumed again after Update in the same frame. Unity resumes it in
            // the next frame.
            r.resumeAt = wait == null ? Time.time : Time.time + wait.seconds;
            if (!routines.Contains(r)) routines.Add(r);
        }

        static List<T> Active<T>() where T : Component
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }
        static IEnumerable<MonoBehaviour> Behaviours() { return Active<MonoBehaviour>(); }

        // A new overlap, where one side has a body, sends the enter message to both; a lasting
        // trigger overlap sends OnTriggerStay2D.
        static void Contacts()
        {
            List<BoxCollider2D> boxes = Active<BoxCollider2D>();
            HashSet<Tuple<BoxCollider2D, BoxCollider2D>> now = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Tuple<BoxCollider2D, BoxCollider2D> pair = Tuple.Create(a, b);
                    if ((a.rigidbody2D == null && b.rigidbody2D == null) || !a.Overlaps(b, touching.Contains(pair))) continue;
                    now.Add(pair);
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Only enter messages and OnTriggerStay2D are sent here, with no
                    // OnCollisionStay2D and no exit messages, unlike Unity, which sends both.
                    if (!touching.Contains(pair))
                    {
                        if (trigger)
                        {
                            Send(a.gameObject, "OnTriggerEnter2D", b);
                            Send(b.gameObject, "OnTriggerEnter2D", a);
                        }
                        else
                        {
                            Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                            Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                        }
                    }
                    else if (trigger)
                    {
                        Send(a.gameObject, "OnTriggerStay2D", b);
                        Send(b.gameObject, "OnTriggerStay2D", a);
                    }
                }
            touching = now;
        }

        // Touches on Android; on other platforms the mouse, whose button sends OnMouseDown to the
        // GUITexture or collider under it, then OnMouseDrag and OnMouseUp to that same object.
        static void Pointer()
        {
            Input.mousePosition = pointer;
            if (Application.platform == RuntimePlatform.Android)
            {
                TouchPhase phase = !wasDown ? TouchPhase.Began : !down ? TouchPhase.Ended
                    : pointer.x != lastPointer.x || pointer.y != lastPointer.y ? TouchPhase.Moved : TouchPhase.Stationary;
                Input.current = down || wasDown ? new[] { new Touch { phase = phase, position = pointer } } : new Touch[0];
                return;
            }
            if (down && !wasDown)
            {
                Camera camera = Camera.main;
                Vector3 world = camera == null ? pointer : camera.ScreenToWorldPoint(pointer);
                GUITexture button = Active<GUITexture>().FirstOrDefault(t => t.HitTest(pointer));
                BoxCollider2D box = Active<BoxCollider2D>().FirstOrDefault(c => c.Contains(world));
                pressed = button != null ? button.gameObject : box != null ? box.gameObject : null;
                if (pressed != null) Send(pressed, "OnMouseDown", null);
            }
            else if (pressed == null) return;
            else if (down) Send(pressed, "OnMouseDrag", null);
            else if (wasDown)
            {
                Send(pressed, "OnMouseUp", null);
                pressed = null;
            }
        }

        static void Send(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, message, arg);
        }

        static void Call(MonoBehaviour b, string message, object arg)
        {
            string key = b.GetType().FullName + "." + message;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            // As in Unity, a script's exception is logged and the frame goes on.
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }

        internal static IEnumerable<Transform> Hierarchy(Transform t)
        {
            return new[] { t }.Concat(t.children.ToList().SelectMany(Hierarchy));
        }

        static void Destroy(Object obj)
        {
            GameObject g = obj as GameObject;
            Component c = obj as Component;
            if (g != null)
            {
                g.transform.Attach(null);
                foreach (Transform t in Hierarchy(g.transform).ToList())
                {
                    objects.Remove(t.gameObject);
                    Kill(t.gameObject);
                }
            }
            else if (c != null)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
        }
    }
}
