/*
 * Registers a DailyActivityMiniMediator around the DailyActivityMiniView sent as body, which that
 * view's Awake sends with itself.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class DailyActivityMiniViewCommand : SimpleCommand
{

	public DailyActivityMiniViewCommand() : base()
	{
	}

	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->DailyActivityMiniViewCommand.Execute()");
		DailyActivityMiniView view = noti.Body as DailyActivityMiniView;
		AppFacade.Instance.RegisterMediator(new DailyActivityMiniMediator(view));
	}
}
