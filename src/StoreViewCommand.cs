/*
 * Registers a StoreMediator for the StoreView carried in the notification body.
 */
using UnityEngine;

public class StoreViewCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->StoreViewCommand.Execute()");
		StoreView view = noti.Body as StoreView;
		AppFacade.Instance.RegisterMediator(new StoreMediator(view));
	}
}
