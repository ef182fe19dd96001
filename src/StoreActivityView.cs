/*
 * Pop-up that lists store activities as banner cards, laid out in pages of four inside a scroll
 * view. Awake hands the view to the registered command and hides the page and item templates.
 * Active plays the pop-up animation and posts an init notification; OnInitView then takes a list
 * and builds the pages. CreateItem rebuilds every page from the templates, and the prev/next
 * arrows show only when the list exceeds one page. Active and Hide share the m_playing flag, so a
 * second open or close is ignored while an animation runs.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class StoreActivityView : UIView
{
    private Image m_btnPrev;
    private Image m_btnNext;

    private Transform m_pageTemplate;
    private Transform m_itemTemplate;

    private ScrollRect m_scrollRect;

    /// <summary>
    /// Maximum number of cards per page; OnInitView compares the list size against it to decide
    /// whether paging arrows are needed.
    /// </summary>
    private int m_pageCapacity = 4;

    /// <summary>
    /// Holds the instantiated page objects, not the cards, so ClearAllItem can destroy each page
    /// and its child cards together.
    /// </summary>
    private List<Transform> m_itemList = new List<Transform>();

    public StoreActivityView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIStoreActivity");
        // Registers the command under the same name that Awake notifies, so the command exists
        // before the view's Awake sends to it.
        AppFacade.Instance.RegisterCommand("command_store_activity", typeof(StoreActivityViewCommand));
    }

    public void OnInitView(List<StoreActivityInfo> filters)
    {
        CreateItem(filters);
        // Example: five entries make two pages, so both arrows turn on; four or fewer keep them
        // hidden as Awake left them.
        if (filters.Count > m_pageCapacity)
        {
            m_btnPrev.gameObject.SetActive(true);
            m_btnNext.gameObject.SetActive(true);
        }
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        // Passes this view as the notification body, so the command receives a reference to it.
        AppFacade.Instance.SendNotification("command_store_activity", this);
        m_scrollRect = GoHelper.Get<ScrollRect>(transform, "scroll_rect");
        m_pageTemplate = GoHelper.Get<Transform>(m_scrollRect.transform, "page");
        m_itemTemplate = GoHelper.Get<Transform>(m_pageTemplate, "item");

        // Templates stay inactive so only the clones made in CreateItem are visible; each clone is
        // activated explicitly.
        m_pageTemplate.gameObject.SetActive(false);
        m_itemTemplate.gameObject.SetActive(false);

        m_btnPrev = GoHelper.Get<Image>(transform, "img_arrL");
        m_btnNext = GoHelper.Get<Image>(transform, "img_arrR");
        m_btnPrev.gameObject.SetActive(false);
        m_btnNext.gameObject.SetActive(false);
    }

    public override void Active()
    {
        base.Active();
        // Ignores re-entry while an open or close animation is running; the callback clears the
        // flag when the animation ends.
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), () =>
        {
            m_playing = false;
        });
        // 初始化活动信息
        AppFacade.Instance.SendNotification("view_store_activity_init");
    }
    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        // base.Hide runs only in the fade callback, so the view stays up until the fade finishes;
        // a Hide call made during an animation is dropped.
        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
            // 隐藏界面
            base.Hide();
        });
    }

    public void ClearAllItem()
    {
        foreach (Transform item in m_itemList)
        {
            // Detaches before destroying because Destroy takes effect later in the frame;
            // detaching removes the page from the layout immediately.
            item.SetParent(null);
            GameObject.Destroy(item.gameObject);
        }
        m_itemList.Clear();
    }

    public void CreateItem(List<StoreActivityInfo> list)
    {
        Debug.Log("活动数量:" + list.Count);
        // Previous pages are destroyed first, so calling this twice doesn't duplicate cards.
        ClearAllItem();

        int itemCnt = 0;
        int pageCnt = 0;
        Transform itemList = null;
        foreach (var item in list)
        {
            // The first page is created lazily on the first entry, so an empty list creates no
            // page at all.
            if (itemList == null)
            {
                itemList = GameObject.Instantiate(m_pageTemplate);
                itemList.SetParent(m_pageTemplate.parent);
                itemList.gameObject.SetActive(true);
                itemList.localScale = Vector3.one;
                itemList.localPosition = Vector3.zero;
                itemCnt = 0;
                pageCnt++;
                m_itemList.Add(itemList);
                GridLayoutGroup pageGridLayoutGroup = itemList.GetComponent<GridLayoutGroup>();
                // Only the first page is centered; overflow pages created below align to the left.
                pageGridLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
            }

            // Example with six entries: entries 1 to 4 go on page one; at the fifth, itemCnt is 4,
            // so a second page starts and takes entries 5 and 6.
            if (itemCnt >= m_pageCapacity)
            {
                itemCnt = 0;
                itemList = GameObject.Instantiate(m_pageTemplate);
                itemList.SetParent(m_pageTemplate.parent);
                itemList.gameObject.SetActive(true);
                itemList.localScale = Vector3.one;
                itemList.localPosition = Vector3.zero;
                pageCnt++;
                m_itemList.Add(itemList);
                GridLayoutGroup pageGridLayoutGroup = itemList.GetComponent<GridLayoutGroup>();
                pageGridLayoutGroup.childAlignment = TextAnchor.MiddleLeft;
            }
            // Passes the background name as the icon and the title as the caption; desc and day
            // are not shown on the card.
            CreateItem(itemList, item.bg, item.title);

            itemCnt++;
        }
    }

    /// <summary>
    /// Clones the card template, fills the banner sprite and caption, then parents it under the
    /// page, whose grid layout positions it.
    /// </summary>
    private void CreateItem(Transform page, string icon, string title)
    {
        Debug.LogFormat("活动信息 icon:{0}, title:{1}", icon, title);
        GameObject go = GameObject.Instantiate(m_itemTemplate).gameObject;
        Image imgIcon = GoHelper.Get<Image>(go.transform, "img_banner");
        //准备图片
        imgIcon.sprite = PathUtil.GetActivityMini(icon);
        Text tip = GoHelper.Get<Text>(go.transform, "txt_desc");
        tip.text = title;
        go.SetActive(true);
        go.transform.SetParent(page);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
    }

    private void CreatePageItem(Transform itemList, StoreActivityInfo filter)
    {
        GameObject item = PathUtil.GetHallItem("item_store_activity");
        item.transform.SetParent(itemList);
        item.transform.localScale = Vector3.one;
        var view = item.AddComponent<StoreActivityItemView>();
        view.SetData(filter);
    }
}
