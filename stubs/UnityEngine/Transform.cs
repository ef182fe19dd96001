// Plain stand-in for the Unity engine: Transform and RectTransform (every Transform here is a
// RectTransform). Positions and scales are stored values; position adds up the parents' positions.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition;
        private Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = ReferenceEquals(m_Parent, null) ? value : value - m_Parent.position; }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (!ReferenceEquals(t.m_Parent, null)) t = t.m_Parent;
                return t;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (IsNull(parent)) parent = null;
            if (ReferenceEquals(parent, m_Parent)) return;
            for (Transform t = parent; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: '" + name + "' cannot be parented under itself or its children");
                    return;
                }
            }
            Vector3 world = position;
            GameObject go = m_GameObject;
            bool wasInScene = go.InScene;
            if (ReferenceEquals(m_Parent, null)) Engine.RemoveRoot(go);
            else m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if (ReferenceEquals(parent, null))
            {
                go.m_SceneRoot = wasInScene;
                if (wasInScene) Engine.AddRoot(go);
            }
            else
            {
                parent.m_Children.Add(this);
            }
            if (worldPositionStays) position = world;
            Engine.RefreshActivation(go);
        }

        // By name or "a/b" path among direct children. Under a blank placeholder a missing name is
        // looked for among all descendants, then made as an empty child.
        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                cur = cur.DirectChild(part);
                if (ReferenceEquals(cur, null)) break;
            }
            if (!ReferenceEquals(cur, null) || !m_GameObject.m_AutoCreate) return cur;

            cur = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                cur = cur.DirectChild(part) ?? cur.Descendant(part) ?? cur.MakeChild(part);
            }
            return cur;
        }

        internal Transform DirectChild(string n)
        {
            foreach (Transform child in m_Children)
            {
                if (!child.m_GameObject.m_Destroyed && child.m_GameObject.name == n) return child;
            }
            return null;
        }

        private Transform Descendant(string n)
        {
            foreach (Transform child in m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                if (child.m_GameObject.name == n) return child;
                Transform found = child.Descendant(n);
                if (!ReferenceEquals(found, null)) return found;
            }
            return null;
        }

        private Transform MakeChild(string n)
        {
            var go = new GameObject(n, false);
            go.m_AutoCreate = true;
            go.transform.m_Parent = this;
            m_Children.Add(go.transform);
            return go.transform;
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetSiblingIndex(int index)
        {
            if (ReferenceEquals(m_Parent, null))
            {
                Engine.MoveRoot(m_GameObject, index);
                return;
            }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        internal virtual void CopyFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalScale = other.m_LocalScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }

    public class UnityException : System.Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
