/*
 * Wraps the view sent as the notification body in a new ChangeAvatarMediator and registers it;
 * ChangeAvatarView sends this from Awake.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ChangeAvatarViewCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		Debug.Log("Command>ChangeTitleCommand.Execute()");
		ChangeAvatarView mainView = noti.Body as ChangeAvatarView;
		AppFacade.Instance.RegisterMediator(new ChangeAvatarMediator(mainView));
	}
}
