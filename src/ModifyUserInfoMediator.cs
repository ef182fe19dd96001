/*
 * Mediator between ModifyUserInfoView and the user and item proxies. On activation it fills the
 * avatar, name, country and rename-button state from UserProxy's current info. Later notifications
 * update just the avatar or just the flag, or re-check whether a rename card is owned. A rename,
 * or a country chosen in ChangeCountryView, is forwarded to the proxies as a request.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;

public class ModifyUserInfoMediator : Mediator, IMediator
{
	public new const string NAME = "ModifyUserInfoMediator";

	private ModifyUserInfoView View
	{
		get
		{
			return (ModifyUserInfoView)base.ViewComponent;
		}
	}

	public ModifyUserInfoMediator(ModifyUserInfoView mainView)
		: base("ModifyUserInfoMediator", mainView)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();
		list.Add("view_user_modify_info_active");
		list.Add("view_user_info_update_avatar");
		list.Add("view_user_info_update_flag");
		list.Add("view_user_rename_update_btn");
		list.Add("view_user_rename_on_click");
		list.Add("ui_select_country");
		return list;
	}

	public override void HandleNotification(INotification noti)
	{
		switch (noti.Name)
		{
		case "view_user_modify_info_active":
			SetValue_ActiveView();
			break;
		case "view_user_info_update_avatar":
			// The body must be a boxed int avatar id; any other type throws on the cast.
			OnSetValue_Avatar((int)noti.Body);
			break;
		case "view_user_info_update_flag":
			// The flag update reads only the country's code.
			OnSetValue_County(noti.Body as CountryResVo);
			break;
		case "view_user_rename_update_btn":
			OnSetValue_HavaReNameCard();
			break;
		case "view_user_rename_on_click":
			OnRename(noti.Body as string);
			break;
		case "ui_select_country":
			OnSelectCountry(noti.Body as CountryResVo);
			break;
		}
	}

	private void SetValue_ActiveView()
	{
		UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		UserResResult userInfo = userProxy.UserInfo;
		// The rename button state is set before the name is written. Writing a changed name into
		// the input fires the view's value-changed handler, which checks the button again.
		OnSetValue_HavaReNameCard();
		View.SetValue_Avatar(userInfo.avatar);
		View.SetValue_Name(userInfo);
		View.SetValue_Country(userInfo.country);
	}

	private void OnSetValue_Avatar(int id)
	{
		View.SetValue_Avatar(id);
	}

	private void OnSetValue_County(CountryResVo country)
	{
		View.SetValue_Country(country.code);
	}

	private void OnSetValue_Name(UserResResult info)
	{
		View.SetValue_Name(info);
	}

	private void OnSetValue_HavaReNameCard()
	{
		ItemProxy itemProxy = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
		// The button can be enabled only when the item proxy reports a rename card; the view also
		// requires the input to be non-empty.
		if (itemProxy.hasRenameCard())
		{
			View.SetValue_ReNameBtnActive(true);
		}
		else
		{
			View.SetValue_ReNameBtnActive(false);
		}
	}

	private void OnRename(string newName)
	{
		ItemProxy itemProxy = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
		if (itemProxy != null)
		{
			itemProxy.SendRenameItemUse(newName);
		}
	}

	private void OnSelectCountry(CountryResVo vo)
	{
		UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (userProxy != null)
		{
			userProxy.SendUpdateCounty(vo);
		}
	}
}
