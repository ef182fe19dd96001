/*
 * Popup that lists countries from the native country config in a scrolling list whose items
 * ScrollDynamicContent creates and reuses. Each item gets the config entry at its index. A click
 * reads the selected item's country, sends one of three notifications based on the enCountryUI
 * value in the inherited data, and then hides the view.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChangeCountryView : UIView
{
	private Transform m_itemList;

	public ChangeCountryView()
		: base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
	{
		base.uiPath = PathUtil.GetHallUIPath("UIModifyCountry");
	}

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		m_itemList = GoHelper.Get<Transform>(base.transform, "content");
		ScrollDynamicContent scrollContent = m_itemList.GetComponent<ScrollDynamicContent>();
		scrollContent.initItemView = InitItemView;
		// InitItemView is assigned before Init so items can be filled as they are created, and the
		// list is sized to the config count.
		scrollContent.Init(NativeCache.Instance.GetCountryNativeCfg().Count);
	}

	public override void Active()
	{
		base.Active();
		if (!m_playing)
		{
			m_playing = true;
			PopupHelper.Popup(base.transform.Find("select_flag"), delegate
			{
				m_playing = false;
			});
		}
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Hide()
	{
		if (!m_playing)
		{
			m_playing = true;
			PopupHelper.Fade(base.transform.Find("select_flag"), delegate
			{
				m_playing = false;
				base.Hide();
			});
		}
	}

	/// <summary>
	/// The scroll content calls this for each item. Items may be reused, so old click listeners are
	/// removed and the item component is added only when missing.
	/// </summary>
	public void InitItemView(int nIndex, Transform item)
	{
		Button button = item.GetComponent<Button>();
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(OnClick_Item);
		ChangeCountryItemView changeCountryItemView = item.GetComponent<ChangeCountryItemView>();
		if (changeCountryItemView == null)
		{
			changeCountryItemView = item.gameObject.AddComponent<ChangeCountryItemView>();
		}
		changeCountryItemView.Country = NativeCache.Instance.GetCountryNativeCfg()[nIndex];
		changeCountryItemView.SetData();
	}

	private void OnClick_Item()
	{
		// The clicked button is the event system's current selection, so its ChangeCountryItemView
		// holds the chosen country.
		ChangeCountryItemView itemView = EventSystem.current.currentSelectedGameObject.GetComponent<ChangeCountryItemView>();
		CountryResVo resVo = itemView.Country;
		// The opener sets data. For example, ModifyUserInfoView passes enModifyUserCountry, which
		// routes to "ui_select_country".
		enCountryUI countryUI = (enCountryUI)(int)data;
		switch (countryUI)
		{
		case enCountryUI.enModifyUserCountry:
			AppFacade.Instance.SendNotification("ui_select_country", resVo);
			break;
		case enCountryUI.enModifyGuildRecommend:
			AppFacade.Instance.SendNotification("view_guild_join_change_country", resVo);
			break;
		case enCountryUI.enModifyGuildCountry:
			AppFacade.Instance.SendNotification("view_guild_send_update_country_req", resVo);
			break;
		default:
			Debug.LogFormat("Invalid Country UI = {0}", countryUI);
			break;
		}
		// Hide runs for every case, unknown values included.
		Hide();
	}
}
