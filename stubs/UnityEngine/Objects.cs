// Stand-in for the Unity engine: objects, game objects, components, transforms and the life cycle
// (Awake, OnEnable, OnDisable, Start, Update, Invoke) that the scripts rely on. No Unity code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeReference : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>Clones a GameObject's whole hierarchy; the copy is named "name(Clone)".</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            // Only a GameObject original is cloned here; Unity also accepts a component, clones
            // its whole object and returns the copied component.
            GameObject copy = Engine.Clone(original as GameObject, parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.name = original.name + "(Clone)";
            Engine.Refresh(copy);
            return copy as T;
        }
        public static void Destroy(Object obj) { if (obj is object) Engine.doomed.Add(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = (target as GameObject)?.transform ?? (target as Component)?.transform;
            while (t.parent != null) t = t.parent;
            // A child passed here marks its root as kept; Unity works only on root objects and
            // warns when given a child.
            t.gameObject.keep = true;
        }
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && this == null;
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool keep;
        bool self = true;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform => (Transform)comps[0];

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            comps.Add(new Transform { go = this });
            Engine.objects.Add(this);
        }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Engine.Refresh(this);
        }
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { go = this };
            if (c is Transform t)
            {
                Transform old = transform;
                t.Take(old);
                comps[0] = t;
                return c;
            }
            foreach (FieldInfo f in Engine.Serialized(typeof(T)))
                if (f.GetValue(c) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : "");
            comps.Add(c);
            Engine.Refresh(this);
            return c;
        }

        /// <summary>Active objects only, by name or by a path of names such as "manager/5".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (g.name != parts[0] || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.kids.FirstOrDefault(k => k.name == parts[i] && k.gameObject.activeInHierarchy);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, live, started;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        /// <summary>Copies a built-in part for Instantiate.</summary>
        internal virtual Component Copy()
        {
            Component c = (Component)MemberwiseClone();
            c.awoken = c.live = c.started = false;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Calls the named method of this script, of any access, after the given seconds.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Engine.time + time, Engine.sequence++, this, methodName));
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        internal Vector3 localPos, scale = Vector3.one;
        internal Quaternion localRot = Quaternion.identity;
        internal Transform up;
        internal List<Transform> kids = new List<Transform>();
        Vector3 eulerSet;
        Quaternion eulerRot;
        bool eulerKnown;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 lossyScale => up == null ? scale : Vector3.Scale(up.lossyScale, scale);
        public Vector3 position
        {
            get => up == null ? localPos : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPos);
            set => localPos = up == null ? value : up.InversePoint(value);
        }
        public Quaternion rotation
        {
            get => up == null ? localRot : up.rotation * localRot;
            set => localRot = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        /// <summary>World rotation in degrees; reads back what was set while the rotation is unchanged.</summary>
        public Vector3 eulerAngles
        {
            get => eulerKnown && rotation.Same(eulerRot) ? eulerSet : rotation.eulerAngles;
            set { rotation = Quaternion.Euler(value); eulerSet = value; eulerRot = rotation; eulerKnown = true; }
        }
        public Transform parent { get => up; set => SetParent(value); }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        internal Vector3 InversePoint(Vector3 world) => Vector3.Descale(Quaternion.Inverse(rotation) * (world - position), lossyScale);

        /// <summary>Moves under another parent (appended as last child), keeping the world position and rotation.</summary>
        internal void SetParent(Transform value, bool keepWorld = true)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            up?.kids.Remove(this);
            up = value;
            up?.kids.Add(this);
            if (keepWorld) { position = p; rotation = r; scale = up == null ? s : Vector3.Descale(s, up.lossyScale); }
            Engine.Refresh(go);
        }
        internal void Take(Transform old)
        {
            localPos = old.localPos; scale = old.scale; localRot = old.localRot; up = old.up; kids = old.kids;
            if (up != null) up.kids[up.kids.IndexOf(old)] = this;
            foreach (Transform k in kids) k.up = this;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here this is simply the local position; in Unity it is measured from the anchor
        /// reference point, so the two generally differ.
        /// </summary>
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
    }

    /// <summary>The engine's state: objects, the frame's life cycle, invokes, destruction and scene loads.</summary>
    internal static class Engine
    {
        /// <summary>
        /// Every frame advances the clock by exactly this sixtieth of a second, whatever the real
        /// time; in Unity the frame time is measured.
        /// </summary>
        internal const float dt = 1f / 60;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<(float due, long order, MonoBehaviour target, string method)> invokes = new List<(float, long, MonoBehaviour, string)>();
        internal static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static long sequence;
        internal static float time;
        internal static bool building, quit;
        internal static string pendingScene, scene = "";
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference)))
                        yield return f;
        }

        /// <summary>Calls a script's method by name; an exception is printed as Unity logs it.</summary>
        internal static void Call(Component c, string name)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            try { m?.Invoke(c, null); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        /// <summary>Sends Awake/OnEnable or OnDisable to parts whose object changed activeInHierarchy.</summary>
        internal static void Refresh(GameObject g)
        {
            if (building) return;
            foreach (Component c in g.comps.ToArray())
            {
                bool on = g.activeInHierarchy && !c.destroyed;
                if (on == c.live) continue;
                c.live = on;
                if (on && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
                if (c.live == on) Call(c, on ? "OnEnable" : "OnDisable");
            }
            foreach (Transform k in g.transform.kids.ToArray()) Refresh(k.gameObject);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var scripts = new List<MonoBehaviour>();
            GameObject Copy(GameObject src, Transform under)
            {
                var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
                if (src.transform is RectTransform) g.AddComponent<RectTransform>();
                g.SetActiveQuietly(src.activeSelf);
                Transform t = g.transform, s = src.transform;
                map[src] = g; map[s] = t;
                t.localPos = s.localPos; t.localRot = s.localRot; t.scale = s.scale;
                t.SetParent(under, false);
                foreach (Component c in src.comps.Skip(1))
                {
                    Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.Copy();
                    n.go = g;
                    g.comps.Add(n);
                    map[c] = n;
                    if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
                }
                foreach (Transform k in s.kids.ToArray()) Copy(k.gameObject, t);
                return g;
            }
            bool was = building;
            building = true;
            GameObject root = Copy(original, parent);
            building = was;
            object Remap(object v)
            {
                if (v is Object o && map.TryGetValue(o, out Object m)) return m;
                if (v is Array a)
                {
                    Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i)), i);
                    return n;
                }
                return v;
            }
            foreach (MonoBehaviour s in scripts)
                foreach (FieldInfo f in Serialized(s.GetType()))
                    f.SetValue(map[s], Remap(f.GetValue(s)));
            return root;
        }

        internal static void SetActiveQuietly(this GameObject g, bool value)
        {
            bool was = building;
            building = true;
            g.SetActive(value);
            building = was;
        }

        /// <summary>One frame: Start, Update, due invokes, physics, destruction, scene load, then time moves on.</summary>
        internal static void Frame()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (GameObject g in objects.ToArray())
                    foreach (Component c in g.comps.ToArray())
                        if (c is MonoBehaviour && c.live && !c.started && !c.destroyed) { c.started = again = true; Call(c, "Start"); }
            }
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.comps.ToArray())
                    if (c is MonoBehaviour && c.live && c.started && !c.destroyed) Call(c, "Update");
            foreach (var due in invokes.Where(i => i.due <= time + 1e-4f).OrderBy(i => i.due).ThenBy(i => i.order).ToArray())
            {
                invokes.Remove(due);
                if (!due.target.destroyed) Call(due.target, due.method);
            }
            // Physics steps once per frame, after Update and the invokes; Unity runs it on a fixed
            // timestep before Update.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step();
            DestroyDoomed();
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) Destroy(g);
                building = true;
                scene = next;
                try { builders[next](); }
                finally { building = false; }
                foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToArray()) Refresh(g);
            }
            Input.down = Input.up = false;
            time += dt;
        }

        static void DestroyDoomed()
        {
            Object[] list = doomed.ToArray();
            doomed.Clear();
            foreach (Object o in list)
                if (o is GameObject g) Destroy(g);
                else if (o is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.go.comps.Remove(c);
                    if (c.live) { c.live = false; Call(c, "OnDisable"); }
                }
            invokes.RemoveAll(i => i.target.destroyed);
        }

        static void Destroy(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform k in g.transform.kids.ToArray()) Destroy(k.gameObject);
            // OnDisable is the last message a destroyed script gets here; Unity also sends
            // OnDestroy to each destroyed script that had been awoken.
            foreach (Component c in g.comps)
            {
                if (c.live) { c.live = false; Call(c, "OnDisable"); }
                c.destroyed = true;
            }
            g.destroyed = true;
            g.transform.up?.kids.Remove(g.transform);
            objects.Remove(g);
        }

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
            objects.Clear(); doomed.Clear(); invokes.Clear(); builders.Clear();
            time = 0; quit = building = false; pendingScene = null; scene = "";
            Input.down = Input.up = false; Input.mousePosition = Vector3.zero;
            Screen.width = 1280; Screen.height = 720; Screen.fullScreen = false;
        }
    }
}
