/*
 * Popup with two tabbed title lists, owned and unowned, plus a progress counter and an empty-list
 * tip. Its constructor registers the commands that create and remove ChangeTitleMediator. Awake
 * sends the create command, wires the tab toggles and calls UserProxy.InitUnGetTitle, and Active
 * then sends the init notification that the mediator answers. Turning a tab on sends a
 * notification, and the mediator calls back into SetValue_Titile or SetValue_UnTitile, which
 * switch tabs and rebuild the list.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeTitleView : UIView
{
	private Transform m_emptyTips;

	private Transform m_getTitleList;

	private Transform m_unGetTitleList;

	private Toggle m_getTitleTog;

	private Toggle m_unGetTitleTog;

	private Text m_titleCount;

	public ChangeTitleView()
		: base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
	{
		base.uiPath = PathUtil.GetHallUIPath("UIModifyTitle");
		AppFacade.Instance.RegisterCommand("command_title", typeof(ChangeTitleViewCommand));
		AppFacade.Instance.RegisterCommand("command_close_title", typeof(ChangeTitleViewCloseCommand));
	}

	/// <summary>
	/// Keeps both toggles and both lists in step. Setting isOn raises onValueChanged only when the
	/// value changes, so the chain (toggle on, notification, mediator, back here) stops once the
	/// toggle already matches.
	/// </summary>
	public void UpdateData_UpdateToggle(bool showGet)
	{
		m_getTitleTog.isOn = showGet;
		m_getTitleList.gameObject.SetActive(showGet);
		m_unGetTitleTog.isOn = !showGet;
		m_unGetTitleList.gameObject.SetActive(!showGet);
	}

	public void setValue_TitleCount(int numerator, int denominator)
	{
		// Example: 2 owned of 5 configured shows 2/5 after the fixed label.
		m_titleCount.text = string.Format("頭銜進度：{0}/{1}", numerator, denominator);
	}

	public void SetValue_Titile(List<AvailableTitleVo> list)
	{
		UpdateData_UpdateToggle(true);
		// The list is cleared before refilling, so repeated tab switches don't duplicate rows.
		GoHelper.ClearChild(m_getTitleList);
		Debug.Log("SetValue_Titile Count:" + list.Count);
		foreach (AvailableTitleVo item in list)
		{
			CreateGetItem(item);
		}
		// Both lists share one empty tip, which reflects whichever list was filled last.
		SetEmptyTips(list.Count == 0);
	}

	public void SetValue_UnTitile(List<TitleCfgVo> list)
	{
		UpdateData_UpdateToggle(false);
		GoHelper.ClearChild(m_unGetTitleList);
		Debug.Log("SetValue_UnTitile Count:" + list.Count);
		foreach (TitleCfgVo item in list)
		{
			CreateUnGetItem(item);
		}
		SetEmptyTips(list.Count == 0);
	}

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		// The create command only needs the view object, so it is sent before any widgets are
		// looked up.
		AppFacade.Instance.SendNotification("command_title", this);
		m_getTitleList = GoHelper.Get<Transform>(base.transform, "title_content");
		m_unGetTitleList = GoHelper.Get<Transform>(base.transform, "untitle_content");
		m_getTitleTog = GoHelper.Get<Toggle>(base.transform, "tog_get_title");
		m_getTitleTog.onValueChanged.AddListener(OnValChanged_GetTitle);
		m_unGetTitleTog = GoHelper.Get<Toggle>(base.transform, "tog_unget_title");
		m_unGetTitleTog.onValueChanged.AddListener(OnValChanged_UnGetTitle);
		m_titleCount = GoHelper.Get<Text>(base.transform, "text_plan");
		m_emptyTips = GoHelper.Get<Transform>(base.transform, "img_nothing");
		UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		userProxy.InitUnGetTitle();
	}

	private void SetEmptyTips(bool active)
	{
		if (m_emptyTips != null)
		{
			m_emptyTips.gameObject.SetActive(active);
		}
	}

	public override void Active()
	{
		base.Active();
		AppFacade.Instance.SendNotification("view_user_title_init");
		if (!m_playing)
		{
			m_playing = true;
			PopupHelper.Popup(base.transform.Find("node_content"), delegate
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
			PopupHelper.Fade(base.transform.Find("node_content"), delegate
			{
				m_playing = false;
				base.Hide();
			});
		}
	}

	private void CreateUnGetItem(TitleCfgVo vo)
	{
		GameObject hallItem = PathUtil.GetHallItem("item_title");
		hallItem.transform.SetParent(m_unGetTitleList);
		hallItem.transform.localScale = Vector3.one;
		ChangeTitleItemView changeTitleItemView = hallItem.AddComponent<ChangeTitleItemView>();
		changeTitleItemView.UnGetVo = vo;
		changeTitleItemView.SetUnGetData();
	}

	private void CreateGetItem(AvailableTitleVo vo)
	{
		GameObject hallItem = PathUtil.GetHallItem("item_title");
		hallItem.transform.SetParent(m_getTitleList);
		hallItem.transform.localScale = Vector3.one;
		ChangeTitleItemView changeTitleItemView = hallItem.AddComponent<ChangeTitleItemView>();
		changeTitleItemView.GetVo = vo;
		changeTitleItemView.SetGetData();
	}

	/// <summary>
	/// Only a toggle turning on sends a notification, so the toggle switched off in the same change
	/// stays silent.
	/// </summary>
	private void OnValChanged_GetTitle(bool check)
	{
		if (check)
		{
			AppFacade.Instance.SendNotification("view_user_title_get");
		}
	}

	private void OnValChanged_UnGetTitle(bool check)
	{
		if (check)
		{
			AppFacade.Instance.SendNotification("view_user_title_un_get");
		}
	}
}
