/*
 * Removes DailyActivityMediator by name so the activity list stops reacting to update and click
 * notifications.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class DailyActivityViewCloseCommand : SimpleCommand
{

	public DailyActivityViewCloseCommand() : base()
	{
	}

	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->DailyActivityViewCloseCommand.Execute()");
		AppFacade.Instance.RemoveMediator(DailyActivityMediator.NAME);
	}
}
