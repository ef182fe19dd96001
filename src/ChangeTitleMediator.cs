/*
 * Mediator that fills ChangeTitleView from UserProxy and ConfigProxy. On init it shows owned
 * versus configured title counts, then opens the owned tab if any title is owned and the unowned
 * tab otherwise. Tab switches in the view arrive as notifications and refill the matching list. An
 * equip request from an item goes to UserProxy, and then the view hides.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;

public class ChangeTitleMediator : Mediator, IMediator
{
	/// <summary>
	/// new hides the base Mediator NAME; the close command removes the mediator using this same
	/// string.
	/// </summary>
	public new const string NAME = "ChangeTitleMediator";

	private ChangeTitleView View
	{
		get
		{
			return (ChangeTitleView)base.ViewComponent;
		}
	}

	public ChangeTitleMediator(ChangeTitleView mainView)
		: base("ChangeTitleMediator", mainView)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	/// <summary>
	/// Only the notifications listed here reach HandleNotification.
	/// </summary>
	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();
		list.Add("view_user_title_init");
		list.Add("view_user_title_get");
		list.Add("view_user_title_un_get");
		list.Add("view_user_title_send_update");
		return list;
	}

	public override void HandleNotification(INotification noti)
	{
		switch (noti.Name)
		{
		case "view_user_title_un_get":
			OnUpdateUnTitle();
			break;
		case "view_user_title_get":
			OnUpdateTitle();
			break;
		case "view_user_title_send_update":
			OnSendUpdatatitle(noti.Body as AvailableTitleVo);
			break;
		case "view_user_title_init":
			OnInitView();
			break;
		}
	}

	private void OnInitView()
	{
		ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
		UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		int count = userProxy.UserInfo.availableTitle.Count;
		int count2 = configProxy.Cfg.User.title_list.Count;
		View.setValue_TitleCount(count, count2);
		// Example: 0 owned of 5 configured shows 0/5 in the counter and opens the unowned list.
		if (count > 0)
		{
			OnUpdateTitle();
		}
		else
		{
			OnUpdateUnTitle();
		}
	}

	private void OnUpdateTitle()
	{
		UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (userProxy != null)
		{
			View.SetValue_Titile(userProxy.UserInfo.availableTitle);
		}
	}

	private void OnUpdateUnTitle()
	{
		UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (userProxy != null)
		{
			View.SetValue_UnTitile(userProxy.GetUnTitle());
		}
	}

	private void OnSendUpdatatitle(AvailableTitleVo vo)
	{
		UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (userProxy != null)
		{
			userProxy.SendUserUpdateTitle(vo.title);
		}
		// The view hides even when UserProxy is missing and no request was sent.
		View.Hide();
	}
}
