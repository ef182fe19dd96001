/*
 * Registers a new UserInfoMediator around the UserInfoView sent as the notification body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class UserInfoViewCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		Debug.Log("Command>UserInfoCommand.Execute()");
		UserInfoView mainView = noti.Body as UserInfoView;
		AppFacade.Instance.RegisterMediator(new UserInfoMediator(mainView));
	}
}
