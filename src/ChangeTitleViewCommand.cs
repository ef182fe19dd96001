/*
 * Wraps the view sent as the notification body in a new ChangeTitleMediator and registers it;
 * ChangeTitleView sends this from Awake.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ChangeTitleViewCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		Debug.Log("Command>ChangeTitleCommand.Execute()");
		ChangeTitleView mainView = noti.Body as ChangeTitleView;
		AppFacade.Instance.RegisterMediator(new ChangeTitleMediator(mainView));
	}
}
