// Stand-in for the Unity engine: GameObject (name, tag, layer, active flag, components) and the blank
// placeholder objects that stand for missing prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        private bool m_ActiveSelf = true;
        internal bool m_Placeholder;
        // A placeholder whose children are only those its prefab layout lists ("closed"): its missing
        // children are not made.
        internal bool m_Closed;
        internal bool m_IsAsset;
        internal bool m_DontDestroy;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            PlayerLoop.Register(this);
        }

        // ---- placeholders ----

        /// <summary>A blank placeholder object that stands for a missing prefab: in it, in its children and
        /// in its copies, Find(path) makes the missing children (none below a closed one, see PrefabLayout) and
        /// GetComponent adds a missing component.
        /// It is a prefab-like asset (no lifecycle calls, not in the scene) until instantiated.</summary>
        public static GameObject CreatePlaceholder(string name)
        {
            GameObject go = new GameObject(name, true);
            go.m_Placeholder = true;
            return go;
        }

        public bool isPlaceholder
        {
            get { return m_Placeholder; }
        }

        // ---- basic data ----

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// This stub keeps any value, while Unity logs an error and refuses a layer outside 0 to
        /// 31.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return m_Tag; }
            // This stub stores any string, while Unity throws a UnityException for a tag not
            // defined in the project's tag list.
            set { m_Tag = value; }
        }

        public bool isStatic { get; set; }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                Transform t = m_Transform;
                while (t != null)
                {
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                    t = t.m_Parent;
                }
                return true;
            }
        }

        [Obsolete]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        // Active in a scene hierarchy (not part of a prefab asset): behaviours get lifecycle calls.
        internal bool IsLiveInScene
        {
            get { return activeInHierarchy && !m_Transform.root.m_GameObject.m_IsAsset; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            RefreshHierarchyState();
        }

        [Obsolete]
        public void SetActiveRecursively(bool state)
        {
            SetActive(state);
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.SetActiveRecursively(state);
        }

        // Brings every behaviour under this object in line with the active flags.
        internal void RefreshHierarchyState()
        {
            if (m_Destroyed) return;
            foreach (Component c in m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null) b.RefreshEnabledState();
            }
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.RefreshHierarchyState();
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            Component c = (Component)Create(componentType);
            AttachComponent(c);
            AddRequiredComponents(componentType);
            Behaviour b = c as Behaviour;
            if (b != null) b.RefreshEnabledState();
            return c;
        }

        // A script without a parameterless constructor is made as the engine makes it: no constructor
        // of its own runs, those of its bases without parameters do.
        private static object Create(Type type)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            if (type.GetConstructor(all, null, Type.EmptyTypes, null) != null) return Activator.CreateInstance(type, true);
            object o = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            for (Type t = type.BaseType; t != null; t = t.BaseType)
            {
                ConstructorInfo ctor = t.GetConstructor(all, null, Type.EmptyTypes, null);
                if (ctor != null)
                {
                    ctor.Invoke(o, null);
                    break;
                }
            }
            return o;
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        private void AddRequiredComponents(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
                }
            }
        }

        // In a placeholder, a missing component asked for (on it or in its children) is added blank, as
        // the missing prefab would carry it; not the game's row scripts (ItemRender and its subclasses,
        // ItemContainer), which the game attaches itself to the rows it makes from a template.
        private Component AddMissing(Type type)
        {
            if (!m_Placeholder || m_Destroyed) return null;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters) return null;
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.Name == "ItemRender" || t.Name == "ItemContainer") return null;
            }
            return AddComponent(type);
        }

        // Below a real object, the first placeholder in the hierarchy adds the missing component.
        private Component AddMissingBelow(Type type, bool includeInactive)
        {
            if (m_Placeholder) return AddMissing(type);
            foreach (Transform child in m_Transform.m_Children)
            {
                if (!includeInactive && !child.m_GameObject.activeInHierarchy) continue;
                Component c = child.m_GameObject.AddMissingBelow(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            // Where no component matches, Unity returns null. Here a placeholder instead tries
            // AddMissing, so the call can create a component.
            return AddMissing(type);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T) result.Add((T)(object)c);
            }
            return result.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> result = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) result.Add(c);
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            // Unity only searches. Here, when nothing is found, the first placeholder at or below
            // this object can add the component.
            object c = FindInChildren(typeof(T), includeInactive) ?? AddMissingBelow(typeof(T), includeInactive);
            return c == null ? default(T) : (T)c;
        }

        public Component GetComponentInChildren(Type type)
        {
            return FindInChildren(type, false) ?? AddMissingBelow(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return FindInChildren(type, includeInactive) ?? AddMissingBelow(type, includeInactive);
        }

        private Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                Component c = child.m_GameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            GetComponentsInChildren<T>(includeInactive, result);
            return result.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            foreach (Component c in CollectInChildren(typeof(T), includeInactive)) result.Add((T)(object)c);
        }

        public void GetComponentsInChildren<T>(List<T> result)
        {
            GetComponentsInChildren<T>(false, result);
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return CollectInChildren(type, includeInactive).ToArray();
        }

        private List<Component> CollectInChildren(Type type, bool includeInactive)
        {
            List<Component> result = new List<Component>();
            Collect(this, type, includeInactive, result);
            return result;
        }

        private static void Collect(GameObject go, Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
            {
                if (type.IsInstanceOfType(c)) result.Add(c);
            }
            foreach (Transform child in go.m_Transform.m_Children) Collect(child.m_GameObject, type, includeInactive, result);
        }

        public T GetComponentInParent<T>()
        {
            object c = GetComponentInParent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        /// <summary>
        /// Unity's default search skips inactive objects, while this stub walks every ancestor
        /// whatever its active state.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            Transform t = m_Transform;
            while (t != null)
            {
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (type.IsInstanceOfType(c)) return c;
                }
                t = t.m_Parent;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            Transform t = m_Transform;
            while (t != null)
            {
                if (includeInactive || t.m_GameObject.activeInHierarchy)
                {
                    foreach (Component c in t.m_GameObject.m_Components)
                    {
                        if (c is T) result.Add((T)(object)c);
                    }
                }
                t = t.m_Parent;
            }
            return result.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && PlayerLoop.CallMessage(mb, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            // The options argument is ignored. With RequireReceiver, Unity logs an error when no
            // object in the tree has the method, while this stub logs nothing.
            if (!activeInHierarchy) return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in m_Transform.m_Children.ToArray())
                child.m_GameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// The options argument is ignored, so unlike Unity with RequireReceiver, no error is
        /// logged when no receiver is found.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Transform t = m_Transform;
            while (t != null)
            {
                t.m_GameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
                t = t.m_Parent;
            }
        }

        // ---- finding ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string path = rooted ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.name != first) continue;
                if (rooted && go.m_Transform.m_Parent != null) continue;
                if (slash < 0) return go;
                Transform found = go.m_Transform.Find(path.Substring(slash + 1));
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Unity throws a UnityException for a tag that is not defined. Here such a tag just
        /// matches nothing and gives an empty array.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (!go.m_Destroyed && go.activeInHierarchy && go.m_Tag == tag) result.Add(go);
            }
            return result.ToArray();
        }

        // ---- destruction ----

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.DestroyNow();
            foreach (Component c in m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null) b.OnRemoved();
            }
            if (m_Transform.m_Parent != null) m_Transform.m_Parent.m_Children.Remove(m_Transform);
            m_Transform.m_Parent = null;
            foreach (Component c in m_Components) c.m_Destroyed = true;
            m_Destroyed = true;
            PlayerLoop.Unregister(this);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
