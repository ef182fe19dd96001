/*
 * Drives the daily activity list screen. The view's Active sends the update notification, which
 * refreshes the currency bar and rebuilds one row per activity from ActivityProxy. A row click
 * sends its activity id back here, and the mediator opens the detail view with that id.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class DailyActivityMediator : Mediator
{
	public new const string NAME = "DailyActivityMediator";

	public DailyActivityMediator(DailyActivityView mainView) : base(NAME, (mainView))
	{
	}

	private DailyActivityView View
	{
		get { return (DailyActivityView)ViewComponent; }
	}

	public override void OnRegister()
	{
		base.OnRegister();

	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> _notiList = new List<string>();
		_notiList.Add("view_daily_update_info");
		_notiList.Add("view_daily_activity_on_click");
		return _notiList;
	}

	/// <summary>
	/// 处理事件
	/// </summary>
	/// <param name="noti"></param>
	public override void HandleNotification(INotification noti)
	{
		switch (noti.Name)
		{
			case "view_daily_update_info":
				SetInfo();
				break;
			case "view_daily_activity_on_click":
				ActivityDetailInfo((string)noti.Body);
				break;
		}
	}


	/// <summary>
	/// 获取每日获得申请数据，并更新界面显示
	/// </summary>
	private void SetInfo()
	{
		UserProxy up = (AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy);
		this.View.SetTopCurrency(up.UserInfo.gem, up.UserInfo.coin);
		ActivityProxy actProxy = (AppFacade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy);
		List<DailyActivityVo> actlist = actProxy.GetActivityList();
		// Old rows are destroyed first, so repeated updates do not duplicate the list.
		View.ClearAllItem();
		foreach (DailyActivityVo activity in actlist)
		{
			// typeId and endDateline must be integer strings; int.Parse throws on anything else.
			enActivity typeId = (enActivity)(int.Parse(activity.typeId));
			string icon = ActivityUtil.GetIcon(typeId);
			// Remaining time is clamped at zero: end 1000 with now 900 gives 100, and with now
			// 1100 gives 0.
			int endTime = Mathf.Max(int.Parse(activity.endDateline) - TimeUtil.GetUtcTime(), 0);
			View.CreateItem(activity.id, typeId, icon, endTime);
		}

	}

	/// <summary>
	/// 申请每日活动详情
	/// </summary>
	private void ActivityDetailInfo(string id)
	{
		UIView.ShowUI<ActivityDetailView>(id);
	}

	private void ActivityDetailUpdatePersion(DailyActivityPersionDatailRes res)
	{
	}
}
