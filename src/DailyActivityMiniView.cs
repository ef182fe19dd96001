/*
 * Compact activity pop-up that lays activities out as pages of at most four items in a scroll
 * rect. Awake sends the open command with the view so its mediator attaches, then caches the
 * hidden page and item templates. Active sends the init notification, and the mediator answers
 * with CreateItem. Pages are tracked in m_itemList and destroyed on Hide or on rebuild.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyActivityMiniView : UIView
{


	private Button m_btnPrev;
	private Button m_btnNext;
	private Transform m_pageTemplate;
	private Transform m_itemTemplate;
	private ScrollRect m_scrollRect;

	/// <summary>
	/// Items per page; a page counts as full once it holds this many.
	/// </summary>
	private int m_pageCapacity = 4;
	/// <summary>
	/// Holds the page clones; item clones are their children and are destroyed with them.
	/// </summary>
	List<Transform> m_itemList = new List<Transform>();

	public DailyActivityMiniView() :
		base(UIType.PopUp, UIMode.HideOther, UICollider.None)
	{
		uiPath = PathUtil.GetHallUIPath("UIGameActivity");
		AppFacade.Instance.RegisterCommand("command_daily_activity_mini", typeof(DailyActivityMiniViewCommand));
		AppFacade.Instance.RegisterCommand("command_close_daily_activity_mini", typeof(DailyActivityMiniViewCloseCommand));
	}

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		AppFacade.Instance.SendNotification("command_daily_activity_mini", this);

		m_scrollRect = GoHelper.Get<ScrollRect>(transform, "scroll_rect");

		m_pageTemplate = GoHelper.Get<Transform>(m_scrollRect.transform, "page");
		m_itemTemplate = GoHelper.Get<Transform>(m_pageTemplate, "item");
		m_pageTemplate.gameObject.SetActive(false);
		m_itemTemplate.gameObject.SetActive(false);

		m_btnPrev = GoHelper.Get<Button>(transform, "img_arrL");
		m_btnNext = GoHelper.Get<Button>(transform, "img_arrR");

	}

	public override void Active()
	{
		base.Active();

		AppFacade.Instance.SendNotification("view_daily_activity_mini_init", this);
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Hide()
	{
		ClearAllItem();
		base.Hide();
	}

	public void ClearAllItem()
	{
		foreach (Transform item in m_itemList)
		{
			// Detaching first takes the object out of the layout at once, since Destroy only takes
			// effect later in the frame.
			item.SetParent(null);
			UnityEngine.Object.Destroy(item.gameObject);
		}
		m_itemList.Clear();
	}

	public void CreateItem(List<DailyActivityVo> list)
	{
		ClearAllItem();

		int count = 0;
		int page = 0;
		Transform page_item = null;
		
		// A page is created for the first activity and whenever the current one holds
		// m_pageCapacity items. For six activities, page one gets four centred items and page two
		// gets two left-aligned ones.
		foreach (DailyActivityVo activity in list)
		{
			if(page_item == null)
			{
				page_item = UnityEngine.Object.Instantiate(m_pageTemplate);
				page_item.SetParent(m_pageTemplate.parent);
				page_item.gameObject.SetActive(true);
				page_item.localScale = Vector3.one;
				page_item.localPosition = Vector3.zero;

				count = 0;
				page ++;
				m_itemList.Add(page_item);
				GridLayoutGroup grid = page_item.GetComponent<GridLayoutGroup>();
				// The first page centres its items; pages created when one fills up align left.
				grid.childAlignment = TextAnchor.MiddleCenter;
			}

			if(count >= m_pageCapacity)
			{
				count = 0;
				page_item = UnityEngine.Object.Instantiate(m_pageTemplate);
				page_item.SetParent(m_pageTemplate.parent);
				page_item.gameObject.SetActive(true);
				page_item.localScale = Vector3.one;
				page_item.localPosition = Vector3.zero;
				page ++;
				m_itemList.Add(page_item);
				GridLayoutGroup grid = page_item.GetComponent<GridLayoutGroup>();
				grid.childAlignment = TextAnchor.MiddleLeft;
			}

			string id = activity.id;
			enActivity typeId = (enActivity)(int.Parse(activity.typeId));
			string icon = ActivityUtil.GetIconMini(typeId);
			string title = ActivityUtil.GetTitle(typeId);

			CreateItem(page_item, id, typeId, icon, title);

			count ++;
		}
	}

	/// <summary>
	/// Clones the item template under the given page and sets its banner and title; the clone is
	/// not added to m_itemList and goes away when its page is destroyed.
	/// </summary>
	private void CreateItem(Transform page, string id, enActivity activity, string icon, string title)
	{
		Transform item = UnityEngine.Object.Instantiate(m_itemTemplate);
		Image img_banner = GoHelper.Get<Image>(item, "img_banner");
		img_banner.sprite = PathUtil.GetActivityMini(icon);
		Text txt_desc = GoHelper.Get<Text>(item, "txt_desc");
		txt_desc.text = title;
		item.gameObject.SetActive(true);
		item.SetParent(page);
		item.localScale = Vector3.one;
		item.localPosition = Vector3.zero;
	}

}
