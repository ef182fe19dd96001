/*
 * Creates a DailyActivityMediator for the DailyActivityView passed as body and registers it; the
 * view's Awake sends this notification with itself as body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class DailyActivityViewCommand : SimpleCommand
{
	
	public DailyActivityViewCommand() : base()
	{
	}

	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->DailyActivityViewCommand.Execute()");
		DailyActivityView view = noti.Body as DailyActivityView;
		AppFacade.Instance.RegisterMediator(new DailyActivityMediator(view));
	}
}
