/*
 * Registers a ModifyUserInfoMediator for the ModifyUserInfoView sent as the body; the view sends
 * this from Awake.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

public class ModfiyUserInfoCViewCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		ModifyUserInfoView mainView = noti.Body as ModifyUserInfoView;
		AppFacade.Instance.RegisterMediator(new ModifyUserInfoMediator(mainView));
	}
}
