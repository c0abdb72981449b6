// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An in-memory scene model standing in for Unity's objects. Each new GameObject joins
    /// Engine.objects and starts with a Transform in its component list. Every added or cloned
    /// MonoBehaviour is registered in Engine.behaviours, and changes to activation, enabling or
    /// parenting pass the affected behaviours to Engine.Refresh. Instantiate copies a hierarchy
    /// member by member and records original-to-copy pairs in a map, then points clone fields that
    /// referred inside the source at the matching copies. Destroy and DestroyImmediate hand the
    /// work to Engine, and a destroyed object compares equal to null.
    /// </summary>
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Object
    {
        static int nextId;
        int id = ++nextId;
        internal bool destroyed, keepOnLoad;
        string _name = "";
        public virtual string name { get => _name; set => _name = value ?? ""; }
        public override int GetHashCode() => id;
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
        public override string ToString() => $"{name} ({GetType().FullName})";
        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        /// <summary>
        /// allowAssets is ignored and assets get no special check, whereas Unity refuses to destroy
        /// an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowAssets) => DestroyImmediate(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true; else if (target != null) target.keepOnLoad = true;
        }

        internal Object CloneShallow() { var c = (Object)MemberwiseClone(); c.id = ++nextId; c.destroyed = false; return c; }
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);
        public static Object Instantiate(Object original) => Instantiate(original, null, false);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, position, rotation, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var o = Instantiate(original, parent, true);
            var t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) { var c = original.CloneShallow(); c.name = original.name + "(Clone)"; return c; }
            var map = new Dictionary<Object, Object>();
            GameObject go;
            Engine.hold++;
            try
            {
                go = GameObject.Clone(srcGo, map);
                go.name = srcGo.name + "(Clone)";
                foreach (var v in map.Values) if (v is Component comp) Remap(comp, map);
                var st = srcGo.transform;
                if (parent == null || worldPositionStays) { go.transform.localPosition = st.position; go.transform.localRotation = st.rotation; go.transform.localScale = st.lossyScale; }
                if (parent != null) go.transform.SetParent(parent, worldPositionStays);
            }
            finally { Engine.hold--; }
            go.RefreshTree();
            return map[original];
        }
        // Fields of the clone that point inside the original hierarchy are pointed at the copy, as the engine does.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object v && map.TryGetValue(v, out var n)) f.SetValue(c, n);
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        public static Object[] FindObjectsOfType(Type type)
        {
            var r = new List<Object>();
            foreach (var go in Engine.objects.ToArray())
                if (go.activeInHierarchy) { if (type.IsInstanceOfType(go)) r.Add(go); foreach (var c in go.comps) if (type.IsInstanceOfType(c)) r.Add(c); }
            return r.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        bool _active = true;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true) { foreach (var t in components) AddComponent(t); }
        GameObject(string name, bool _)
        {
            this.name = name; transform = new Transform(); transform.gameObject = this; comps.Add(transform);
            Engine.objects.Add(this);
        }
        public bool activeInHierarchy => !destroyed && _active && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);
        // An asset (a prefab handed out by an AssetBundle or Resources) is not in the scene: Find skips it and its scripts don't run.
        internal bool asset;
        internal static GameObject Asset(string name) { var go = new GameObject(name, true) { asset = true }; Engine.objects.Remove(go); return go; }
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value) { if (_active == value) return; _active = value; RefreshTree(); }
        internal void RefreshTree()
        {
            foreach (var c in comps.ToArray()) if (c is MonoBehaviour m) Engine.Refresh(m);
            foreach (var ch in transform.children.ToArray()) ch.gameObject.RefreshTree();
        }
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this; comps.Add(c);
            if (c is MonoBehaviour m) { Engine.behaviours.Add(m); Engine.Refresh(m); }
            return c;
        }
        public T GetComponent<T>() { foreach (var c in comps) if (!c.destroyed && c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) { foreach (var c in comps) if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c; return null; }
        public T[] GetComponents<T>() { var r = new List<T>(); foreach (var c in comps) if (!c.destroyed && c is T t) r.Add(t); return r.ToArray(); }
        public Component[] GetComponents(Type type) { var r = new List<Component>(); foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c); return r.ToArray(); }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) { var a = GetComponentsInChildren(type, includeInactive); return a.Length > 0 ? a[0] : null; }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var r = new List<T>(); Collect(this, includeInactive, c => { if (c is T t) r.Add(t); }); return r.ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { var r = new List<Component>(); Collect(this, includeInactive, c => { if (type.IsInstanceOfType(c)) r.Add(c); }); return r.ToArray(); }
        static void Collect(GameObject go, bool inactive, Action<Component> add)
        {
            if (!inactive && !go.activeInHierarchy) return;
            foreach (var c in go.comps) if (!c.destroyed) add(c);
            foreach (var ch in go.transform.children) Collect(ch.gameObject, inactive, add);
        }
        public T GetComponentInParent<T>() { for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default; }
        public Component GetComponentInParent(Type type) { for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent(type); if (c != null) return c; } return null; }

        /// <summary>
        /// The options argument is ignored, so nothing is logged when no component has the method,
        /// whereas Unity logs an error under RequireReceiver.
        /// </summary>
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { foreach (var c in comps.ToArray()) if (c is MonoBehaviour m) Engine.Call(m, method, value); }
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                var p = name.TrimStart('/'); int i = p.IndexOf('/'); string root = i < 0 ? p : p.Substring(0, i);
                foreach (var go in Engine.objects) if (go.transform.parent == null && go.name == root && go.activeInHierarchy)
                    { var t = i < 0 ? go.transform : go.transform.Find(p.Substring(i + 1)); if (t != null && t.gameObject.activeInHierarchy) return t.gameObject; }
                return null;
            }
            foreach (var go in Engine.objects) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" }; // as the engine gives a primitive
            switch (type) { case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break; case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break; case PrimitiveType.Plane: case PrimitiveType.Quad: go.AddComponent<MeshCollider>(); break; default: go.AddComponent<BoxCollider>(); break; }
            return go;
        }

        internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { _active = src._active, layer = src.layer, tag = src.tag };
            map[src] = go; map[src.transform] = go.transform;
            go.transform.SetLocal(src.transform);
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)c.CloneShallow(); cc.gameObject = go; cc.ResetClone(); go.comps.Add(cc); map[c] = cc;
                if (cc is MonoBehaviour m) Engine.behaviours.Add(m);
            }
            foreach (var ch in src.transform.children) Clone(ch.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public override string name { get => gameObject != null ? gameObject.name : base.name; set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal virtual void ResetClone() { }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(method, value, options);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        Vector3 _lp, _ls = Vector3.one;
        Quaternion _lr = Quaternion.identity;
        internal Transform() { }
        internal void SetLocal(Transform s) { _lp = s._lp; _lr = s._lr; _ls = s._ls; }
        public Vector3 localPosition { get => _lp; set => _lp = value; }
        public Quaternion localRotation { get => _lr; set => _lr = value.N; }
        public Vector3 localScale { get => _ls; set => _ls = value; }
        public Vector3 localEulerAngles { get => _lr.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 position { get => _parent == null ? _lp : _parent.TransformPoint(_lp); set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        public Quaternion rotation { get => _parent == null ? _lr : _parent.rotation * _lr; set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Matrix4x4 localToWorldMatrix => _parent == null ? Matrix4x4.TRS(_lp, _lr, _ls) : _parent.localToWorldMatrix * Matrix4x4.TRS(_lp, _lr, _ls);
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 TransformPoint(Vector3 p) { var q = _lp + _lr * Vector3.Scale(_ls, p); return _parent == null ? q : _parent.TransformPoint(q); }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(_lr) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - _lp);
            return Vector3.Unscale(q, _ls);
        }
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this || (p != null && p.IsChildOf(this))) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            _parent?.children.Remove(this);
            _parent = p; p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                _ls = p != null ? Vector3.Unscale(ws, p.lossyScale) : ws;
            }
            gameObject?.RefreshTree();
        }
        public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t._parent) if (t == p) return true; return false; }
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null; foreach (var c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
                if (next == null) return null; t = next;
            }
            return t;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 up) => LookAt(target.position, up);
        public void LookAt(Vector3 p) => LookAt(p, Vector3.up);
        public void LookAt(Vector3 p, Vector3 up) { var d = p - position; if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, up); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour m) Engine.Refresh(m); } }
        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;
        internal override void ResetClone() { awoken = on = started = false; }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            return e == null ? null : Engine.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(c => c == routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => c.owner == this && c.root == routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => c.owner == this && c.method == methodName);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
    }
}
