/*
 * Lookups and small edits on the hierarchy. Get finds a descendant by name at any depth, Find
 * follows a "a/b" path; both give null when nothing matches (or when the parent is null).
 */
using UnityEngine;

public static class GoHelper
{
    public static T Get<T>(this Component parent, string name) where T : Component
    {
        if (parent == null)
        {
            return null;
        }
        Transform child = FindChild(parent.transform, name);
        if (child == null)
        {
            return null;
        }
        return child.GetComponent<T>();
    }

    public static T Find<T>(Transform parent, string path) where T : Component
    {
        if (parent == null)
        {
            return null;
        }
        Transform child = parent.Find(path);
        if (child == null)
        {
            return null;
        }
        return child.GetComponent<T>();
    }

    public static GameObject GetGo(Transform parent, string name)
    {
        Transform child = FindChild(parent, name);
        if (child == null)
        {
            return null;
        }
        return child.gameObject;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        if (parent == null)
        {
            return null;
        }
        return GetGo(parent.transform, name);
    }

    public static T Add<T>(this Transform target) where T : Component
    {
        if (target == null)
        {
            return null;
        }
        return Add<T>(target.gameObject);
    }

    public static T Add<T>(GameObject target) where T : Component
    {
        if (target == null)
        {
            return null;
        }
        T component = target.GetComponent<T>();
        if (component == null)
        {
            component = target.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// Destroys every child of parent; parent itself stays. The children are detached first, so
    /// childCount is right before the destruction at the end of the frame.
    /// </summary>
    public static void ClearChild(this Transform parent)
    {
        if (parent == null)
        {
            return;
        }
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Clear(parent.GetChild(i));
        }
    }

    public static void Clear(this Transform target)
    {
        if (target == null)
        {
            return;
        }
        target.SetParent(null);
        Object.Destroy(target.gameObject);
    }

    /// <summary>
    /// A direct child first (Transform.Find), then a depth-first search of the descendants.
    /// </summary>
    static Transform FindChild(Transform parent, string name)
    {
        if (parent == null)
        {
            return null;
        }
        Transform child = parent.Find(name);
        if (child != null)
        {
            return child;
        }
        return SearchChild(parent, name);
    }

    static Transform SearchChild(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = SearchChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
