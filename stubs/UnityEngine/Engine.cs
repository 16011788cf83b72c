// Stand-in for the engine's player loop (Unity): steps frames, sends messages by name, runs
// coroutines, 2D collisions and deferred destroys, and delivers clicks and taps for the Host and
// the tests. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly 1/30 s here, so Time.deltaTime never varies, while in Unity it
        /// follows the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 30;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        internal static double scaledTime;

        /// <summary>Empties the scene and sets time, input and the random seed back to their start.</summary>
        public static void Reset()
        {
            roots.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            touching.Clear();
            frame = 0;
            scaledTime = 0;
            Time.Reset();
            Random.Reset();
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>Runs one frame: Start, physics, Update, coroutines, then the frame's destroys.</summary>
        public static void Step()
        {
            frame++;
            Time.Advance(FrameTime);
            scaledTime += Time.deltaTime;

            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours(b => b.awoken && !b.started)).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    if (!b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
            }

            // Physics steps once per frame with that frame's delta rather than on Unity's separate
            // fixed timestep, and no FixedUpdate is sent.
            Physics(Time.deltaTime);

            foreach (MonoBehaviour b in Behaviours(b => b.started))
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Send(b, "Update");
                }
            }

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (coroutines.Contains(c) && c.resumeFrame <= frame && scaledTime + 1e-6 >= c.resumeTime)
                {
                    Resume(c);
                }
            }

            DestroyPending();
        }

        /// <summary>Runs the frames of the given seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>Presses the Button on the index-th active object of that name; false if there is none.</summary>
        public static bool Click(string name, int index)
        {
            foreach (GameObject go in ActiveObjects())
            {
                if (go.name == name && index-- == 0)
                {
                    Button button = go.GetComponent<Button>();
                    if (button == null)
                    {
                        return false;
                    }
                    button.onClick.Invoke();
                    return true;
                }
            }
            return false;
        }

        /// <summary>A pointer click at a screen point, given to the topmost active IPointerClickHandler.</summary>
        public static bool Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            IPointerClickHandler top = null;
            foreach (GameObject go in ActiveObjects())
            {
                top = go.GetComponent<IPointerClickHandler>() ?? top;
            }
            if (top == null)
            {
                return false;
            }
            Guard(() => top.OnPointerClick(new PointerEventData { position = new Vector2(x, y) }));
            return true;
        }

        /// <summary>Sends OnApplicationQuit to every behaviour in the scene.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours(b => b.awoken))
            {
                Send(b, "OnApplicationQuit");
            }
        }

        /// <summary>The active objects of the scene, depth first, in drawing order.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, list);
            }
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            if (!go.activeSelf)
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, list);
            }
        }

        static List<MonoBehaviour> Behaviours(Predicate<MonoBehaviour> match)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b && match(b))
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        /// <summary>Calls the named message of the most derived class that declares it, private ones too.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                messages[(type, message)] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(b, method.GetParameters().Length == 0 ? null : args));
            }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Awake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.resumeFrame = frame + 1;
            // Any yield other than WaitForSeconds, including null, a nested IEnumerator or another
            // Coroutine, just waits one frame. Unity would run a nested routine to its end first.
            c.resumeTime = c.routine.Current is WaitForSeconds wait ? scaledTime + wait.seconds : 0;
        }

        internal static void StopInactiveCoroutines()
        {
            coroutines.RemoveAll(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
        }

        internal static void Destroy(Object obj)
        {
            if (obj)
            {
                obj.dying = true;
                pendingDestroy.Add(obj);
            }
        }

        static void DestroyPending()
        {
            foreach (Object obj in pendingDestroy.ToArray())
            {
                if (obj.destroyed)
                {
                    continue;
                }
                if (obj is GameObject go)
                {
                    go.transform.Detach();
                    MarkDestroyed(go);
                }
                else if (obj is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            pendingDestroy.Clear();
            StopInactiveCoroutines();
        }

        /// <summary>
        /// Objects are only flagged and unlinked, and OnDestroy and OnDisable are never sent,
        /// though Unity sends both.
        /// </summary>
        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>Gravity on Rigidbody2D, then OnCollisionEnter2D to both sides of each box pair that starts to overlap.</summary>
        static void Physics(float dt)
        {
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            List<bool> bodies = new List<bool>();
            foreach (GameObject go in ActiveObjects())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                // Velocity moves a body only when its gravityScale is nonzero, and only gravity
                // changes it. Unity moves every dynamic body by its velocity.
                if (body != null && body.gravityScale != 0)
                {
                    body.velocity.y -= 9.81f * body.gravityScale * dt;
                    go.transform.position += (Vector3)body.velocity * dt;
                }
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box != null)
                {
                    boxes.Add(box);
                    bodies.Add(body != null);
                }
            }
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(GameObject, GameObject)> entered = new List<(GameObject, GameObject)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    GameObject a = boxes[i].gameObject, b = boxes[j].gameObject;
                    if (!bodies[i] && !bodies[j])
                    {
                        continue;
                    }
                    Vector3 d = a.transform.position - b.transform.position;
                    Vector2 size = (boxes[i].size + boxes[j].size) * 0.5f;
                    // An overlap only raises OnCollisionEnter2D. Nothing is pushed apart, and no
                    // Stay or Exit message is ever sent, unlike Unity.
                    if (Math.Abs(d.x) < size.x && Math.Abs(d.y) < size.y)
                    {
                        (int, int) key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                        now.Add(key);
                        if (!touching.Contains(key))
                        {
                            entered.Add((a, b));
                        }
                    }
                }
            }
            touching = now;
            foreach ((GameObject a, GameObject b) in entered)
            {
                if (!a.dying && !b.dying)
                {
                    SendAll(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
                    SendAll(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
                }
            }
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Send(b, message, arg);
                }
            }
        }
    }
}
