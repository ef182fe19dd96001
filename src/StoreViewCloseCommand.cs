/*
 * Removes the StoreMediator by name when the store closes.
 */
using UnityEngine;

public class StoreViewCloseCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->StoreViewCloseCommand.Execute()");
		AppFacade.Instance.RemoveMediator("StoreMediator");
	}
}
