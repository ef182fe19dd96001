/*
 * Detaches the compact activity pop-up's mediator by removing DailyActivityMiniMediator by name
 * from the facade.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class DailyActivityMiniViewCloseCommand : SimpleCommand
{

	public DailyActivityMiniViewCloseCommand() : base()
	{
	}

	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->DailyActivityMiniViewCloseCommand.Execute()");
		AppFacade.Instance.RemoveMediator(DailyActivityMiniMediator.NAME);
	}
}
