/*
 * Full-screen daily activity list, with one row per activity holding an icon button and a
 * countdown text. Awake sends the open command so the mediator attaches. Active asks the mediator
 * to refresh, and the mediator calls ClearAllItem and CreateItem. Hide destroys all rows.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class DailyActivityView : UIView
{

	private Transform m_item;

	List<Transform> m_itemList = new List<Transform>();


	public DailyActivityView() :
		base(UIType.Normal, UIMode.HideOther, UICollider.None)
	{
		uiPath = PathUtil.GetHallUIPath("UIActivity");
		AppFacade.Instance.RegisterCommand("command_daily_activity", typeof(DailyActivityViewCommand));
		AppFacade.Instance.RegisterCommand("command_close_daily_activity", typeof(DailyActivityViewCloseCommand));
	}

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		AppFacade.Instance.SendNotification("command_daily_activity", this);

		m_item = GoHelper.Get<Transform>(transform, "item");
		m_item.gameObject.SetActive(false);
	}

	public override void Active()
	{
		base.Active();
		AppFacade.Instance.SendNotification("view_daily_update_info", this);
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
			// Detaching first removes the row from the layout at once, since Destroy is deferred.
			item.SetParent(null);
			UnityEngine.Object.Destroy(item.gameObject);
		}
		m_itemList.Clear();
	}

	public void CreateItem(string id, enActivity activity, string icon, int time)
	{
		// Each row is a clone of the hidden template. The click handler captures this row's id and
		// sends it to the mediator, which opens the detail view.
		Transform item = UnityEngine.Object.Instantiate(m_item);
		Image img_itemIcon = GoHelper.Get<Image>(item, "img_item_icon");
		img_itemIcon.sprite = PathUtil.GetActivityBar(icon);
		Button btnIcon = img_itemIcon.GetComponent<Button>();
		btnIcon.onClick.AddListener(delegate()
		{
			AppFacade.Instance.SendNotification("view_daily_activity_on_click", id);
		});

		Text txt_time = GoHelper.Get<Text>(item, "txt_time");
		// The text first shows the raw remaining value; a TimerUtil on the same text object is
		// then started with it.
		txt_time.text = time.ToString();
		TimerUtil timer = txt_time.gameObject.AddComponent<TimerUtil>();
		timer.SetBegin(time, true);

		item.gameObject.SetActive(true);
		item.SetParent(m_item.parent);
		item.localScale = Vector3.one;
		item.localPosition = Vector3.zero;
		m_itemList.Add(item);
	}
}
