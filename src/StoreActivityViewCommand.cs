/*
 * Registers a StoreActivityediator for the StoreActivityView in the notification body.
 */
using UnityEngine;

public class StoreActivityViewCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		StoreActivityView view = noti.Body as StoreActivityView;
		AppFacade.Instance.RegisterMediator(new StoreActivityediator(view));
	}
}
