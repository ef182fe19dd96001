/*
 * Holds the four layers that UIView parents its pages under, from back to front: fixed pages (the
 * hall), normal pages, popups and message popups. The fixed and popup layers each have a UICamera;
 * HallMediator blurs the fixed one while other views are open.
 */
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static UIRoot Instance;

    public Transform fixedRoot;
    public Transform normalRoot;
    public Transform popupRoot;
    public Transform popMsgRoot;

    void Awake()
    {
        Instance = this;
        fixedRoot = AddRoot("FixedRoot");
        AddCamera(fixedRoot);
        normalRoot = AddRoot("NormalRoot");
        popupRoot = AddRoot("PopupRoot");
        AddCamera(popupRoot);
        popMsgRoot = AddRoot("PopMsgRoot");
    }

    Transform AddRoot(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(transform, false);
        return go.transform;
    }

    void AddCamera(Transform root)
    {
        GameObject go = new GameObject("UICamera");
        go.AddComponent<Camera>();
        go.transform.SetParent(root, false);
    }
}
