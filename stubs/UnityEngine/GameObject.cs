// Stand-in for the Unity engine (UnityEngine): GameObject (components, active state, copying a hierarchy, placeholder prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        Transform tr;
        bool activeFlag = true;
        internal bool isAsset;      // loaded by Resources: runs no scripts
        internal bool placeholder;  // from a placeholder prefab: Find makes blank children, GetComponent adds
        internal bool keepOnLoad;   // DontDestroyOnLoad

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tr = new Transform();
            tr.go = this;
            this.components.Add(tr);
            if (!asset) Engine.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept; Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored and compared as it stands, while Unity throws on setting a tag not
        /// defined in the project and reports an error from CompareTag for one.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) => this.tag == tag;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
        internal bool live => !destroyed && !isAsset && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            Engine.Refresh(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req, false) == null && !req.IsAbstract) AddComponent(req);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (placeholder && componentType.Assembly != typeof(GameObject).Assembly) HoldBlankReferences(c);
            if (c is MonoBehaviour mb) mb.Sync();
            return c;
        }
        // A script on a placeholder gets what the prefab would have set in its inspector: each empty reference
        // field (public or [SerializeField]) a blank child named after the field, an array or List of them 64 such children;
        // an empty array or List of assets (textures, materials, ...) 64 blank assets.
        internal void HoldBlankReferences(Component c, ICollection<string> leftEmpty = null)
        {
            // the script's own fields and those its base scripts declare (private ones too, as the inspector shows them)
            var fields = new List<FieldInfo>();
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
                fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            foreach (FieldInfo f in fields)
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.GetValue(c) != null) continue;
                if (leftEmpty != null && leftEmpty.Contains(f.Name)) continue;
                Type e = ListElement(f.FieldType) ?? f.FieldType;
                bool assets = e != f.FieldType && typeof(Object).IsAssignableFrom(e) && !e.IsAbstract && !typeof(Component).IsAssignableFrom(e) && e != typeof(GameObject);
                if (e != typeof(GameObject) && !typeof(Component).IsAssignableFrom(e) && !assets) continue;
                if (e == f.FieldType) { f.SetValue(c, Blank(f.Name, e)); continue; }
                // For example, an empty public List<Transform> named points becomes a List of the
                // Transforms of 64 children, points0 to points63.
                f.SetValue(c, ListOf(f.FieldType, Enumerable.Range(0, 64).Select(i => Blank(f.Name + i, e)).ToArray()));
            }
        }
        // The element type of an array or List<T> field (the inspector holds both alike), or null.
        internal static Type ListElement(Type t) =>
            t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        internal static object ListOf(Type fieldType, object[] items)
        {
            Type e = ListElement(fieldType);
            Array array = Array.CreateInstance(e, items.Length);
            for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
            return fieldType.IsArray ? array : Activator.CreateInstance(fieldType, array);
        }
        // A blank child by path, as the given component or GameObject; a layout's asset field (a texture...) a blank asset.
        internal object Blank(string name, Type type)
        {
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            {
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            GameObject child = name.Length == 0 ? this : tr.Find(name).gameObject;   // "": the object itself
            return type == typeof(GameObject) ? child : (object)child.GetComponent(type);
        }
        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// On an object from a placeholder prefab, this adds a missing non-abstract component and
        /// returns it; Unity's GetComponent only finds and gives null.
        /// </summary>
        public Component GetComponent(Type type) => GetComponent(type, placeholder);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        internal Component GetComponent(Type type, bool addMissing)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            if (addMissing && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !destroyed) return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
                foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            foreach (Transform child in tr.children)
            {
                Component c = child.go.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            if (includeInactive || activeInHierarchy) Collect(type, includeInactive, list);
            return list.ToArray();
        }
        void Collect(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeSelf) return;
            list.AddRange(components.Where(type.IsInstanceOfType));
            foreach (Transform child in tr.children) child.go.Collect(type, includeInactive, list);
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = tr; t != null; t = t.parentT)
                if (t.go.activeInHierarchy)
                    foreach (Component c in t.go.components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = tr; t != null; t = t.parentT)
                if (includeInactive || t.go.activeInHierarchy) list.AddRange(t.go.components.OfType<T>());
            return list.ToArray();
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.CallMessage(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        /// <summary>
        /// options is ignored: this object and every child are sent the message with
        /// DontRequireReceiver, so nothing is logged when no script receives it, unlike Unity with
        /// RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in tr.children.ToList()) child.go.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // ---- find ----
        // An active object by name, or by path from a root ("a/b/c"). It only finds: no blank children are made on a placeholder.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (slash < 0 ? go.name == path : go.tr.parentT == null && go.name == path.Substring(0, slash))
                {
                    if (slash < 0) return go;
                    Transform t = go.tr;
                    foreach (string part in path.Substring(slash + 1).Split('/'))
                        if ((t = t.children.FirstOrDefault(c => c.go.name == part)) == null) break;
                    if (t != null && t.go.activeInHierarchy) return t.go;
                }
            }
            return null;
        }

        // ---- destroy ----
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (tr.parentT != null && !tr.parentT.go.destroyed) tr.parentT.children.Remove(tr);
            var all = new List<GameObject>();
            Gather(all);
            foreach (GameObject go in all)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) mb.Disable();
            foreach (GameObject go in all)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) mb.Finish();
            foreach (GameObject go in all)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                Engine.Remove(go);
            }
            foreach (GameObject go in all)      // children made while the scripts were torn down go with them
                foreach (Transform child in go.tr.children.ToArray()) if (!child.go.destroyed) child.go.DestroyNow();
        }
        void Gather(List<GameObject> all)
        {
            all.Add(this);
            foreach (Transform child in tr.children) child.go.Gather(all);
        }

        // ---- copying (Instantiate) ----
        internal static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.name, false) { activeFlag = src.activeFlag, layer = src.layer, tag = src.tag, placeholder = src.placeholder };
            copy.activeFlag = false; // nothing runs until the whole copy is built (FinishCopy)
            copy.pendingActive = src.activeFlag;
            map[src] = copy;
            map[src.tr] = copy.tr;
            copy.tr.CopyLocal(src.tr);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                if (c is Behaviour b) ((Behaviour)cc).enabledFlag = b.enabledFlag;
                map[c] = cc;
            }
            foreach (Transform child in src.tr.children)
            {
                GameObject cc = CopyHierarchy(child.go, map);
                cc.tr.parentT = copy.tr;
                copy.tr.children.Add(cc.tr);
            }
            return copy;
        }
        bool pendingActive;
        internal void FinishCopy()
        {
            var all = new List<GameObject>();
            Gather(all);
            foreach (GameObject go in all) go.activeFlag = go.pendingActive;
            Engine.Refresh(this);
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };
        static readonly Dictionary<Type, FieldInfo[]> copyFields = new Dictionary<Type, FieldInfo[]>();

        // Copies what Unity would serialize (stand-in types: all their fields), with references into the copied hierarchy remapped.
        internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is GameObject || from is Transform) return;
            foreach (FieldInfo f in FieldsToCopy(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }
        static FieldInfo[] FieldsToCopy(Type type)
        {
            lock (copyFields)
            {
                if (copyFields.TryGetValue(type, out var fs)) return fs;
                var list = new List<FieldInfo>();
                Assembly stubs = typeof(Object).Assembly;
                for (Type t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        bool serialized = t.Assembly == stubs
                            || ((f.IsPublic && !f.IsNotSerialized && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType);
                        if (serialized) list.Add(f);
                    }
                return copyFields[type] = list.ToArray();
            }
        }
        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsInterface || t.IsAbstract || t.IsGenericType || t == typeof(object) || typeof(IEnumerable).IsAssignableFrom(t)) return false;
            return t.Namespace == "UnityEngine" || t.IsSerializable;
        }
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(arr.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(CopyValue(e, map));
                    return nl;
                case IDictionary d when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>):
                    return Activator.CreateInstance(v.GetType(), d);
                default: return v;
            }
        }
    }
}
