// Stand-in for the Unity engine (not Unity's API): the host side that Unity's player does.
// One world of live objects; frames that run Start, FixedUpdate, Update, coroutines, Invokes and
// delayed Destroys; copies for Instantiate; contacts and trigger entries that the host reports.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here advances a fixed 0.02 s, unlike Unity, whose frame length varies;
        /// Run(1f) is 50 frames.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> world = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double now;
        static double fixedTime;
        static int frame;
        static bool building;

        /// <summary>Clears the world, time and timeScale and names the scene about to be built.
        /// Awake and OnEnable of what is built wait for the first frame, when all inspector values are set.</summary>
        public static void Load(string scene)
        {
            foreach (GameObject g in world)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            world.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); loads.Clear();
            now = fixedTime = 0;
            frame = 0;
            Time.timeScale = 1f;
            Application.loadedLevelName = scene;
            building = true;
        }

        /// <summary>Runs frames of FrameTime for the given unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
        }

        public static void Frame()
        {
            if (building)
            {
                building = false;
                foreach (GameObject g in world.ToArray())
                    if (g.activeInHierarchy) WakeOne(g);
            }
            frame++;
            float dt = FrameTime * Time.timeScale;
            for (bool more = true; more; )
            {
                more = false;
                foreach (Behaviour b in Behaviours())
                    if (b.awoken && !b.started && b.isActiveAndEnabled) { b.started = more = true; Send(b, "Start"); }
            }
            fixedTime += dt;
            Time.deltaTime = Time.fixedDeltaTime;
            for (; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
                foreach (Behaviour b in Behaviours())
                    if (b.started && b.isActiveAndEnabled) Send(b, "FixedUpdate");
            Time.deltaTime = dt;
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            now += dt;
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                bool due = c.routine.Current is WaitForSeconds ? now >= c.until - 1e-4 : frame > c.frame;
                if (due) Step(c);
            }
            routines.RemoveAll(c => c.done);
            foreach (var call in invokes.ToArray())
                if (now >= call.due - 1e-4)
                {
                    invokes.Remove(call);
                    if (call.owner) Send(call.owner, call.method);
                }
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress >= 0.9f)
                {
                    Application.loadedLevelName = op.scene;
                    loads.Remove(op);
                }
                else op.progress = Math.Min(0.9f, op.progress + 0.1f);
            }
            Reap();
        }

        /// <summary>Reports a contact: OnCollisionEnter to both, each with the other. Only enabled
        /// colliders on active objects touch.</summary>
        public static bool Contact(GameObject a, GameObject b)
        {
            if (!Touches(a) || !Touches(b)) return false;
            Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
            Deliver(a, "OnCollisionEnter", new Collision(b, point));
            Deliver(b, "OnCollisionEnter", new Collision(a, point));
            Reap();
            return true;
        }

        /// <summary>Reports a trigger entry: OnTriggerEnter to both, each with the other's collider.</summary>
        public static bool Trigger(GameObject a, GameObject b)
        {
            if (!Touches(a) || !Touches(b)) return false;
            Deliver(a, "OnTriggerEnter", b.GetComponent<Collider>());
            Deliver(b, "OnTriggerEnter", a.GetComponent<Collider>());
            Reap();
            return true;
        }

        static bool Touches(GameObject g)
        {
            return g && g.activeInHierarchy && g.GetComponent<Collider>() is Collider c && c.enabled;
        }

        static void Deliver(GameObject g, string message, object argument)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Send(c, message, argument);
        }

        static List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject g in world)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Behaviour b && b.enabled) list.Add(b);
            return list;
        }

        /// <summary>Calls a message by name, public or not, from the most derived class upward.</summary>
        internal static bool Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message, args.Length), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message && m.GetParameters().Length == args.Length) { method = m; break; }
                methods[(type, message, args.Length)] = method;
            }
            if (method == null) return false;
            object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator routine && target is MonoBehaviour owner) owner.StartCoroutine(routine);
            return true;
        }

        internal static void Wake(Component c)
        {
            if (building || !(c is Behaviour b)) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        static void WakeOne(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (g.activeInHierarchy) Wake(c);
        }

        /// <summary>Awake (once) and OnEnable for an object that became active, and its active children.</summary>
        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            WakeOne(g);
            foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static T Clone<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            // The copy is always made active here, while Unity's Instantiate keeps the original's
            // active state. This is why copies of the inactive prefabs wake and run at once.
            copy.active = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag, active = source.active };
            if (!(parent is null))
            {
                g.transform.SetParent(parent);
                g.transform.localPosition = source.transform.localPosition;
                g.transform.localRotation = source.transform.localRotation;
            }
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = g;
                    g.components.Add(n);
                    map[c] = n;
                }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>Copies what Unity serializes: the game's public and [SerializeField] fields, the
        /// engine components' state; references inside the copied hierarchy point at the copies.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (t.Assembly == typeof(Engine).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeFieldAttribute))))
                        f.SetValue(to, Map(f.GetValue(from), map));
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (!(value is Array array)) return value;
            Array mapped = (Array)array.Clone();
            for (int i = 0; i < mapped.Length; i++) mapped.SetValue(Map(array.GetValue(i), map), i);
            return mapped;
        }

        internal static void Destroy(Object target, float delay)
        {
            if (!(target is null)) doomed.Add((target, now + delay));
        }

        static void Reap()
        {
            foreach (var d in doomed.ToArray())
                if (now >= d.due - 1e-4)
                {
                    doomed.Remove(d);
                    Kill(d.target);
                }
            EndCoroutinesOfInactive();
        }

        static void Kill(Object target)
        {
            // Destroying sends no OnDisable or OnDestroy in this stub, unlike Unity, which calls
            // them on the destroyed scripts.
            if (target.destroyed) return;
            target.destroyed = true;
            if (target is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                world.Remove(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (target is Component c) c.gameObject.components.Remove(c);
        }

        /// <summary>Runs the body up to its first yield at once.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { c.done = true; return; }
            c.frame = frame;
            // Any other yield, including a nested coroutine or WaitForEndOfFrame, resumes the next
            // frame in this stub. Unity instead waits for the nested coroutine to finish or for
            // the end of the frame.
            if (c.routine.Current is WaitForSeconds wait) c.until = now + wait.seconds;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in routines)
                if (c.owner == owner && (routine == null || c.routine == routine)) c.done = true;
        }

        /// <summary>A coroutine ends with its object's deactivation or destruction.</summary>
        internal static void EndCoroutinesOfInactive()
        {
            foreach (Coroutine c in routines)
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, now + delay)); }

        internal static AsyncOperation LoadScene(string scene)
        {
            AsyncOperation op = new AsyncOperation { scene = scene };
            loads.Add(op);
            return op;
        }
    }
}
