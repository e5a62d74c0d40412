// Stand-in for the Unity engine (UnityEngine.dll): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with Unity's lifecycle and its null semantics for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity's object model: game objects own a list of components whose first entry is
    /// their Transform, register with EngineLoop, and compare equal to null once destroyed.
    /// Instantiate deep-copies a hierarchy in two passes, first copying objects and components into
    /// a map, then pointing the copies' object-typed fields at the copies. Objects marked as
    /// placeholders create missing children and components on demand, and Placeholders fills null
    /// serialized fields the same way.
    /// </summary>
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        public virtual string name { get; set; } = "";
        public HideFlags hideFlags;

        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal Object CloneRaw() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        { return (T)Instantiate((Object)original, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var o = Instantiate(original);
            var t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        /// <summary>A deep copy of the object's hierarchy; references inside it point at the copy.</summary>
        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return GameObject.CloneTree(go);
            if (original is Component c)
            {
                var copy = GameObject.CloneTree(c.gameObject);
                int index = c.gameObject.components.IndexOf(c);
                return copy.components[index];
            }
            var o = original.CloneRaw();
            o.destroyed = false;
            return o;
        }

        public static void Destroy(Object o) { Destroy(o, 0f); }
        public static void Destroy(Object o, float t) { if (o != null) EngineLoop.ScheduleDestroy(o, t); }
        public static void DestroyImmediate(Object o) { if (o != null) EngineLoop.DestroyNow(o); }
        /// <summary>
        /// The flag is ignored and the object is destroyed at once, whereas Unity refuses to
        /// destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object o, bool allowDestroyingAssets) { DestroyImmediate(o); }
        /// <summary>
        /// The body is empty, so nothing happens here, whereas Unity keeps the object alive across
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type t)
        {
            var res = new List<Object>();
            foreach (var g in EngineLoop.AllObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (t.IsInstanceOfType(g)) res.Add(g);
                foreach (var c in g.components) if (t.IsInstanceOfType(c)) res.Add(c);
            }
            return res.ToArray();
        }
    }

    [Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform _transform;
        bool _active = true;
        /// <summary>A blank placeholder made for a prefab or a serialized field: children looked up by name
        /// and components asked for are made on first use.</summary>
        internal bool placeholder;
        /// <summary>An asset (a loaded prefab): not part of the scene until instantiated.</summary>
        internal bool isAsset;
        public int layer;
        public string tag = "Untagged";
        public bool isStatic;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            _transform = new Transform();
            _transform.go = this;
            components.Add(_transform);
            if (register) EngineLoop.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return _transform; } }
        public bool activeSelf { get { return _active; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get { return _active && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            if (value == _active) return;
            bool was = activeInHierarchy;
            _active = value;
            EngineLoop.ActiveChanged(this, was);
        }
        public void SetActiveRecursively(bool value)
        {
            foreach (Transform c in _transform) c.gameObject.SetActiveRecursively(value);
            SetActive(value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            if (t == typeof(Transform)) return _transform;
            return Attach((Component)Activator.CreateInstance(t, true));
        }
        internal Component Attach(Component c)
        {
            c.go = this;
            c.name = name;
            components.Add(c);
            // The null serialized fields of a game component are filled here with blank
            // placeholder children, whereas Unity's AddComponent leaves such fields null.
            Placeholders.FillFields(c);
            if (activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }
        public Component AddComponent(string className)
        {
            var t = EngineLoop.FindType(className);
            return t == null ? null : AddComponent(t);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type t)
        {
            foreach (var c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            // On a placeholder object, a missing non-abstract component is created and returned,
            // whereas Unity's GetComponent never adds a component and gives null.
            if (placeholder && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) return AddComponent(t);
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type t) { return components.Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var r = GetComponentsInChildren<T>(includeInactive);
            return r.Length > 0 ? r[0] : default(T);
        }
        public Component GetComponentInChildren(Type t)
        {
            return GetComponentsInChildren(t, false).FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive)
        {
            var res = new List<Component>();
            Collect(this, t, includeInactive, res);
            return res.ToArray();
        }
        static void Collect(GameObject g, Type t, bool includeInactive, List<Component> res)
        {
            if (!includeInactive && !g.activeInHierarchy && !g.isAsset) return;
            foreach (var c in g.components) if (!c.destroyed && t.IsInstanceOfType(c)) res.Add(c);
            foreach (var ch in g._transform.children.ToArray()) Collect(ch.gameObject, t, includeInactive, res);
        }
        public T GetComponentInParent<T>()
        {
            for (var tr = _transform; tr != null; tr = tr.parent)
            {
                // Nothing checks activeInHierarchy here, so components on inactive parents are
                // returned, whereas Unity's GetComponentInParent skips inactive objects by
                // default.
                var c = tr.gameObject.components.FirstOrDefault(x => !x.destroyed && x is T);
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) any |= EngineLoop.Call(mb, method, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }
        public void SendMessageUpwards(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored and each level is sent with DontRequireReceiver, so
            // no error is logged when nothing receives the message, whereas Unity logs one under
            // RequireReceiver.
            for (var tr = _transform; tr != null; tr = tr.parent) tr.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // Each level sends with DontRequireReceiver, so options never leads to an error here,
            // whereas Unity logs one when RequireReceiver finds no receiver anywhere in the
            // hierarchy.
            SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform c in _transform) c.gameObject.BroadcastMessage(method, value, options);
        }

        public bool CompareTag(string t) { return tag == t; }

        /// <summary>Finds an active object by name, or by a path "A/B/C" from a root.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            string first = path.Split('/')[0];
            foreach (var g in EngineLoop.AllObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (path.Contains('/'))
                {
                    if (g._transform.parent != null || g.name != first) continue;
                    var t = g._transform.FindExisting(path.Substring(first.Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else if (g.name == name) return g;
            }
            return null;
        }
        /// <summary>
        /// An undefined tag gives null here, and an empty array from FindGameObjectsWithTag,
        /// whereas Unity throws for both.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        internal static GameObject CloneTree(GameObject src)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyObjects(src, map);
            foreach (var pair in map)
            {
                if (pair.Value is Component c) RemapFields(c, map);
            }
            copy.isAsset = false;
            copy.name = src.name + "(Clone)";
            EngineLoop.Register(copy);
            if (copy.activeInHierarchy) EngineLoop.WakeTree(copy);
            return copy;
        }
        static GameObject CopyObjects(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false);
            g._active = src._active; g.layer = src.layer; g.tag = src.tag; g.placeholder = src.placeholder; g.isAsset = true;
            map[src] = g;
            map[src._transform] = g._transform;
            g._transform.CopyLocal(src._transform);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)c.CloneRaw();
                cc.destroyed = false;
                cc.go = g;
                if (cc is Behaviour b) b.ResetLifecycle();
                g.components.Add(cc);
                map[c] = cc;
            }
            foreach (var ch in src._transform.children)
            {
                var cg = CopyObjects(ch.gameObject, map);
                cg._transform.parentRaw = g._transform;
                g._transform.children.Add(cg._transform);
            }
            return g;
        }
        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    if (f.GetValue(c) is Object v && map.TryGetValue(v, out var nv)) f.SetValue(c, nv);
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        /// <summary>A component that the game's code makes with new (a text block) comes on a new object of its own.</summary>
        protected void AttachToNewObject(string name) { new GameObject(name).Attach(this); }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public Component GetComponent(string t) { return go.GetComponent(t); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string m) { go.SendMessage(m); }
        public void SendMessage(string m, object v) { go.SendMessage(m, v); }
        public void SendMessage(string m, object v, SendMessageOptions o) { go.SendMessage(m, v, o); }
        public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, o); }
        public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(m, v, o); }
        public bool CompareTag(string t) { return go.CompareTag(t); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, enabledCalled, started;
        internal void ResetLifecycle() { awoken = enabledCalled = started = false; }
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (go != null && go.activeInHierarchy && awoken) EngineLoop.EnableChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return EngineLoop.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, c => c.Root == routine); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.MethodName == methodName); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
        public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRaw;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyLocal(Transform t) { localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale; }

        public Transform parent { get { return parentRaw; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this) return;
            Vector3 pos = position; Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            parentRaw?.children.Remove(this);
            parentRaw = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (!go.isAsset) EngineLoop.ActiveChanged(go, was);
        }
        public Transform root { get { var t = this; while (t.parentRaw != null) t = t.parentRaw; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// A root gives 0 here, and the first and last sibling methods do nothing on a root,
        /// whereas Unity orders root objects among the scene's roots.
        /// </summary>
        public int GetSiblingIndex() { return parentRaw == null ? 0 : parentRaw.children.IndexOf(this); }
        public void SetAsFirstSibling() { if (parentRaw != null) { parentRaw.children.Remove(this); parentRaw.children.Insert(0, this); } }
        public void SetAsLastSibling() { if (parentRaw != null) { parentRaw.children.Remove(this); parentRaw.children.Add(this); } }
        public void DetachChildren() { foreach (var c in children.ToArray()) c.parent = null; }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentRaw) if (t == p) return true; return false; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>A child by name or path "A/B". On a placeholder, a missing child is made blank.</summary>
        public Transform Find(string path)
        {
            var t = FindExisting(path);
            // On a placeholder, each missing part of the path is created as a blank child,
            // registered unless it belongs to an asset, whereas Unity's Find gives null.
            if (t != null || !go.placeholder) return t;
            t = this;
            foreach (var part in path.Split('/'))
            {
                var next = t.children.FirstOrDefault(c => c.name == part);
                if (next == null)
                {
                    var g = new GameObject(part, false) { placeholder = true, isAsset = go.isAsset };
                    if (!go.isAsset) EngineLoop.Register(g);
                    g.transform.parentRaw = t;
                    t.children.Add(g.transform);
                    next = g.transform;
                }
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
        internal Transform FindExisting(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part == "..") { t = t.parentRaw; if (t == null) return null; continue; }
                t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 lossyScale { get { return parentRaw == null ? localScale : Vector3.Scale(parentRaw.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parentRaw == null ? localPosition : parentRaw.TransformPoint(localPosition); }
            set { localPosition = parentRaw == null ? value : parentRaw.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentRaw == null ? localRotation : parentRaw.rotation * localRotation; }
            set { localRotation = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public void Translate(Vector3 d) { Translate(d, Space.Self); }
        public void Translate(Vector3 d, Space space) { position += space == Space.Self ? TransformDirection(d) : d; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }
    }

    /// <summary>Fills the null serialized fields of a game component with blank placeholder children.</summary>
    static class Placeholders
    {
        const int MaxDepth = 4;
        [ThreadStatic] static List<Type> path;

        internal static bool IsGameType(Type t)
        {
            var a = t.Assembly;
            return a != typeof(Object).Assembly && a.GetName().Name != "NGUI";
        }

        internal static void FillFields(Component c)
        {
            if (!IsGameType(c.GetType())) return;
            path ??= new List<Type>();
            if (path.Count >= MaxDepth || path.Contains(c.GetType())) return;
            path.Add(c.GetType());
            try
            {
                for (var t = c.GetType(); t != null && IsGameType(t); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        bool serialized = f.IsPublic ? f.GetCustomAttribute<NonSerializedAttribute>() == null
                                                     : f.GetCustomAttribute<SerializeField>() != null;
                        // A component made with new (no object) is null to Unity: the prefab's value replaces it.
                        var v = f.GetValue(c);
                        if (!serialized || f.IsInitOnly || (v != null && !(v is Component k && k.go == null))) continue;
                        var ft = f.FieldType;
                        if (ft == typeof(GameObject))
                        {
                            f.SetValue(c, MakeChild(c, f.Name).gameObject);
                        }
                        else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !path.Contains(ft))
                        {
                            var child = MakeChild(c, f.Name);
                            f.SetValue(c, ft == typeof(Transform) ? child : child.gameObject.AddComponent(ft));
                        }
                    }
                }
            }
            finally { path.RemoveAt(path.Count - 1); }
        }

        static Transform MakeChild(Component owner, string name)
        {
            var parent = owner.gameObject;
            var g = new GameObject(name, false) { placeholder = true, isAsset = parent.isAsset };
            if (!parent.isAsset) EngineLoop.Register(g);
            g.transform.parentRaw = parent.transform;
            parent.transform.children.Add(g.transform);
            return g.transform;
        }
    }
}
