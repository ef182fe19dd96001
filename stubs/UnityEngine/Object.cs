// Plain stand-in for the Unity engine: UnityEngine.Object (null semantics, Instantiate, Destroy,
// DontDestroyOnLoad) and the hierarchy cloner behind Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        private string m_Name;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        // A destroyed object compares equal to null, like in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            if (other == null) return m_Destroyed;
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }

        // Destroyed at the end of the frame (or after t seconds).
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        // Keeps the root of the object's hierarchy over scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null) && target is Component c) go = c.m_GameObject;
            if (IsNull(go)) return;
            go.transform.root.m_GameObject.m_KeepOnLoad = true;
        }
    }

    // Deep copy of a GameObject hierarchy with its components.
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        public static Object Clone(Object original)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (ReferenceEquals(source, null) && original is Component comp) source = comp.m_GameObject;
            if (ReferenceEquals(source, null))
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            GameObject root = CloneTree(source, map, made);
            root.name = source.name + "(Clone)";
            root.m_SceneRoot = true;
            foreach (Component c in made) Remap(c, map);

            Engine.AddRoot(root);
            Engine.RefreshActivation(root);
            return map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
        {
            var go = new GameObject(src.name, false);
            go.m_Active = src.m_Active;
            go.m_AutoCreate = src.m_AutoCreate;
            go.tag = src.tag;
            map[src] = go;
            Transform st = src.transform, ct = go.transform;
            ct.CopyFrom(st);
            map[st] = ct;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var cc = (Component)c.ShallowCopy();
                cc.m_GameObject = go;
                cc.ResetForClone();
                go.m_Components.Add(cc);
                map[c] = cc;
                made.Add(cc);
                if (cc is Behaviour b) Engine.Register(b);
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                GameObject cg = CloneTree(child.m_GameObject, map, made);
                cg.transform.m_Parent = ct;
                ct.m_Children.Add(cg.transform);
            }
            return go;
        }

        // References into the source hierarchy point at the clone's objects; events start empty.
        private static void Remap(Component clone, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(clone.GetType()))
            {
                object value = f.GetValue(clone);
                if (value is Object o)
                {
                    if (map.TryGetValue(o, out Object mapped)) f.SetValue(clone, mapped);
                }
                else if (value is Events.UnityEventBase)
                {
                    f.SetValue(clone, Activator.CreateInstance(value.GetType()));
                }
            }
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out FieldInfo[] found)) return found;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.FieldType.IsValueType) list.Add(f);
                    }
                }
                found = list.ToArray();
                s_Fields[type] = found;
                return found;
            }
        }
    }
}
