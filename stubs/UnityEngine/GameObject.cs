// Plain stand-in for the Unity engine: GameObject and Component.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_AutoCreate;   // blank placeholder: missing children and components are made on demand
        internal bool m_SceneRoot;    // false for Resources templates, which are not in the scene
        internal bool m_KeepOnLoad;

        public string tag { get; set; } = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            var t = new RectTransform();
            t.m_GameObject = this;
            m_Components.Add(t);
            m_SceneRoot = inScene;
            if (inScene) Engine.AddRoot(this);
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        internal bool InScene
        {
            get { return transform.root.m_GameObject.m_SceneRoot; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform t = transform;
                while (true)
                {
                    if (!t.m_GameObject.m_Active) return false;
                    if (ReferenceEquals(t.m_Parent, null)) return t.m_GameObject.m_SceneRoot;
                    t = t.m_Parent;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Engine.RefreshActivation(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType)) return transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Behaviour b)
            {
                Engine.Register(b);
                Engine.RefreshBehaviour(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T found) return found;
            }
            if (m_AutoCreate && CanAutoAdd(typeof(T))) return (T)(object)AddComponent(typeof(T));
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            if (m_AutoCreate && CanAutoAdd(type)) return AddComponent(type);
            return null;
        }

        // Placeholders get any concrete component they are asked for.
        private static bool CanAutoAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)
                && !typeof(Transform).IsAssignableFrom(t)
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (c is T found) return found;
                }
            }
            return default(T);
        }

        internal Camera GetCameraPlain()
        {
            foreach (Component c in m_Components)
            {
                if (c is Camera cam && cam.m_Enabled) return cam;
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        // By name among active scene objects, or by path "A/B/C" from a scene root.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject root in Engine.RootList())
                {
                    if (root.name != parts[0]) continue;
                    Transform t = root.transform;
                    for (int i = 1; i < parts.Length && !ReferenceEquals(t, null); i++) t = t.DirectChild(parts[i]);
                    if (!ReferenceEquals(t, null) && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
                return null;
            }
            foreach (GameObject root in Engine.RootList())
            {
                GameObject found = FindActive(root.transform, name);
                if (!ReferenceEquals(found, null)) return found;
            }
            return null;
        }

        private static GameObject FindActive(Transform t, string name)
        {
            if (!t.m_GameObject.m_Active) return null;
            if (t.m_GameObject.name == name) return t.m_GameObject;
            foreach (Transform child in t.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                GameObject found = FindActive(child, name);
                if (!ReferenceEquals(found, null)) return found;
            }
            return null;
        }

        // Calls the named method on every MonoBehaviour of this object; a receiver is required.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.m_Destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, 1);
                if (m != null)
                {
                    received = true;
                    Engine.Call(mb, m, new object[] { value });
                    continue;
                }
                m = Engine.FindMethod(c.GetType(), methodName, 0);
                if (m != null)
                {
                    received = true;
                    Engine.Call(mb, m, null);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.transform; }
        }

        public override string name
        {
            get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.name; }
            set { if (!ReferenceEquals(m_GameObject, null)) m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component[] GetComponents(Type type)
        {
            return m_GameObject.GetComponents(type);
        }

        internal virtual void ResetForClone()
        {
        }
    }
}
