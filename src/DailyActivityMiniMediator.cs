/*
 * Fills the compact activity pop-up. On the view's init notification it sets the currency bar and
 * passes the activities chosen by ActivityUtil.GetGameList to the view, which rebuilds its pages.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DailyActivityMiniMediator : Mediator
{
	public new const string NAME = "DailyActivityMiniMediator";

	public DailyActivityMiniMediator(DailyActivityMiniView mainView) : base(NAME, (mainView))
	{
	}

	private DailyActivityMiniView View
	{
		get { return (DailyActivityMiniView)ViewComponent; }
	}

	public override void OnRegister()
	{
		base.OnRegister();

	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> _notiList = new List<string>();
		_notiList.Add("view_daily_activity_mini_init");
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
			case "view_daily_activity_mini_init":
				SetInfo();
				break;
		}
	}
	
	/// <summary>
	/// 获取每日获得申请数据，并更新界面显示
	/// </summary>
	private void SetInfo()
	{
		UserProxy up = (AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy);
		View.SetTopCurrency(up.UserInfo.gem, up.UserInfo.coin);

		ActivityProxy actProxy = (AppFacade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy);
		List<DailyActivityVo> actlist = actProxy.GetActivityList();

		// Only this filtered subset reaches the view.
		List<DailyActivityVo> gamelist = ActivityUtil.GetGameList(actlist);

		// CreateItem clears earlier pages itself, so no separate clear is needed here.
		View.CreateItem(gamelist);
	}

	/// <summary>
	/// 申请每日活动详情
	/// </summary>
	private void ActivityDetailInfo(string id)
	{
		UIView.ShowUI<ActivityDetailView>(id);
	}
}
