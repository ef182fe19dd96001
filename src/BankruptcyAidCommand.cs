/*
 * Attaches a BankruptcyAidMediator to the view sent as the notification body;
 * BankruptcyAidView.Awake sends this notification with itself as body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


public class BankruptcyAidCommand : SimpleCommand
{

	public BankruptcyAidCommand() : base()
	{
	}

	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->BankruptcyAidCommand.Execute()");
		BankruptcyAidView view = noti.Body as BankruptcyAidView;
		AppFacade.Instance.RegisterMediator(new BankruptcyAidMediator(view));
	}
}
