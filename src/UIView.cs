/*
 * Base of every page and popup. A view is a plain object, one per type, kept by ShowUI; its
 * GameObject is made from the prefab at uiPath the first time it is shown (or again after a scene
 * change destroyed it) and parented under the UIRoot root of its UIType. Showing and hiding send
 * view_open and view_close with uiPath as the body.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIView
{
    public enum UIType
    {
        Normal = 0,
        Fixed = 1,
        PopUp = 2,
        PopMsg = 3,
    }

    public enum UIMode
    {
        DoNothing = 0,
        HideOther = 1,
    }

    public enum UICollider
    {
        None = 0,
        Normal = 1,
    }

    /// <summary>
    /// One instance per view type; its constructor registers the view's commands once.
    /// </summary>
    static Dictionary<Type, UIView> s_views = new Dictionary<Type, UIView>();

    public string uiPath;
    public Transform transform;
    public GameObject gameObject;

    protected object data;
    protected bool m_playing;

    UIType m_type;
    UIMode m_mode;
    UICollider m_collider;

    public UIView(UIType type, UIMode mode, UICollider collider)
    {
        m_type = type;
        m_mode = mode;
        m_collider = collider;
    }

    public static void ShowUI<T>() where T : UIView, new()
    {
        ShowUI<T>(null);
    }

    public static void ShowUI<T>(object data) where T : UIView, new()
    {
        T view = GetView<T>();
        view.data = data;
        if (view.gameObject == null)
        {
            view.Load();
        }
        view.Show();
    }

    protected static T GetView<T>() where T : UIView, new()
    {
        UIView view;
        if (!s_views.TryGetValue(typeof(T), out view))
        {
            view = new T();
            s_views[typeof(T)] = view;
        }
        return (T)view;
    }

    /// <summary>
    /// Destroys every view's GameObject, as a scene change does with the UI of the old scene; the
    /// views are loaded again (and their Awake run again) when next shown. A view keeps its destroyed
    /// objects until then, so a mediator that outlives its page still finds them.
    /// </summary>
    public static void DestroyAll()
    {
        foreach (UIView view in s_views.Values)
        {
            if (view.gameObject != null)
            {
                UnityEngine.Object.Destroy(view.gameObject);
            }
            view.m_playing = false;
        }
    }

    void Load()
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load(uiPath)) as GameObject;
        go.name = uiPath.Substring(uiPath.LastIndexOf('/') + 1);
        go.transform.SetParent(GetRoot(), false);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        gameObject = go;
        transform = go.transform;
        Awake(go);
    }

    Transform GetRoot()
    {
        switch (m_type)
        {
            case UIType.Fixed:
                return UIRoot.Instance.fixedRoot;
            case UIType.PopUp:
                return UIRoot.Instance.popupRoot;
            case UIType.PopMsg:
                return UIRoot.Instance.popMsgRoot;
            default:
                return UIRoot.Instance.normalRoot;
        }
    }

    void Show()
    {
        if (m_type == UIType.Normal && m_mode == UIMode.HideOther)
        {
            foreach (UIView view in new List<UIView>(s_views.Values))
            {
                if (view != this && view.m_type == UIType.Normal && view.isActive())
                {
                    view.Hide();
                }
            }
        }
        gameObject.SetActive(true);
        AppFacade.Instance.SendNotification("view_open", uiPath);
        Active();
        Refresh();
    }

    public virtual void Awake(GameObject go)
    {
        gameObject = go;
        transform = go.transform;
        if (m_type == UIType.Fixed)
        {
            return;
        }
        // Pages have no close handler of their own: a close button, or else the collider
        // background, hides the view.
        Button close = GoHelper.Get<Button>(transform, "btn_close");
        if (close == null && m_collider != UICollider.None)
        {
            GameObject bg = new GameObject("img_collider");
            bg.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            bg.transform.SetParent(transform, false);
            bg.transform.SetAsFirstSibling();
            close = bg.AddComponent<Button>();
        }
        if (close != null)
        {
            close.onClick.AddListener(() => { Hide(); });
        }
    }

    public virtual void Active()
    {
    }

    public virtual void Refresh()
    {
    }

    public virtual void Hide()
    {
        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
        AppFacade.Instance.SendNotification("view_close", uiPath);
    }

    public bool isActive()
    {
        return gameObject != null && gameObject.activeSelf;
    }

    /// <summary>
    /// Writes the counts into the view's top bar texts; a view without them is left as is.
    /// </summary>
    public void SetTopCurrency(int gem, int coin)
    {
        if (transform == null)
        {
            return;
        }
        Text txtGem = GoHelper.Get<Text>(transform, "txt_top_gem");
        if (txtGem != null)
        {
            txtGem.text = gem.ToString();
        }
        Text txtCoin = GoHelper.Get<Text>(transform, "txt_top_coin");
        if (txtCoin != null)
        {
            txtCoin.text = coin.ToString();
        }
    }
}
