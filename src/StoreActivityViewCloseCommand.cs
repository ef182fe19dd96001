/*
 * Removes the StoreActivityediator by its registered name.
 */
using UnityEngine;

public class StoreActivityViewCloseCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		AppFacade.Instance.RemoveMediator("StoreActivityediator");
	}
}
