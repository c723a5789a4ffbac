// Stand-in for the Unity engine: the copy behind Object.Instantiate. A GameObject is copied with its
// whole hierarchy; each component is a new instance of its type with its fields copied, and references
// to objects inside the copied hierarchy point to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        private static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        public static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = go ?? comp.gameObject;
            Dictionary<object, Object> map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyHierarchy(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);

            Transform rt = root.transform, st = source.transform;
            if (parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
                if (worldPositionStays)
                {
                    rt.position = st.position;
                    rt.rotation = st.rotation;
                }
            }
            if (position.HasValue) rt.position = position.Value;
            if (rotation.HasValue) rt.rotation = rotation.Value;

            root.m_IsAsset = false;
            root.RefreshHierarchyState();
            return go != null ? root : map[comp];
        }

        private static GameObject CopyHierarchy(GameObject src, Dictionary<object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            // made as an asset (no lifecycle calls) until the whole copy is ready
            GameObject dst = new GameObject(src.name, true);
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.isStatic = src.isStatic;
            dst.m_Placeholder = src.m_Placeholder;
            dst.m_Closed = src.m_Closed;
            if (!src.activeSelf) dst.SetActive(false);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component copy = NewInstance(c.GetType());
                dst.AttachComponent(copy);
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map, pairs);
                childCopy.m_IsAsset = false;
                childCopy.transform.m_Parent = dst.transform;
                dst.transform.m_Children.Add(childCopy.transform);
            }
            return dst;
        }

        private static Component NewInstance(Type type)
        {
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (Exception)
            {
                return (Component)RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        // The fields a copy takes over: those declared below the engine's own base classes.
        private static List<FieldInfo> FieldsOf(Type type)
        {
            List<FieldInfo> list;
            if (s_Fields.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    // an auto-property's hidden field is not serialized: the copy starts it afresh
                    if (f.IsDefined(typeof(CompilerGeneratedAttribute), false) && !f.IsDefined(typeof(SerializeField), false)) continue;
                    // as Unity, a private field of the game's own scripts (assembly Game, Unity's
                    // Assembly-CSharp) is copied only when marked [SerializeField]; the stand-ins keep
                    // their serialized state in private fields
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && t.Assembly.GetName().Name == "Game") continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            s_Fields[type] = list;
            return list;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                object value = f.GetValue(src);
                object copy;
                if (TryCopyValue(value, map, out copy)) f.SetValue(dst, copy);
            }
        }

        private static object Remap(object value, Dictionary<object, Object> map)
        {
            Object mapped;
            if (value != null && map.TryGetValue(value, out mapped)) return mapped;
            return value;
        }

        // Works out the copy's value of a field; false keeps the value the copy's constructor gave.
        private static bool TryCopyValue(object value, Dictionary<object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object)
            {
                copy = Remap(value, map);
                return true;
            }
            if (value is Delegate) return false;
            Array array = value as Array;
            if (array != null)
            {
                Array a = (Array)array.Clone();
                if (a.Rank == 1)
                {
                    for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                }
                copy = a;
                return true;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                copy = list;
                return true;
            }
            // other collections (dictionaries, queues, ...) are runtime state: the copy keeps its own
            if (value is IEnumerable) return false;
            return true;
        }
    }
}
