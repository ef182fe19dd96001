/*
 * Handles the close notification for the bankruptcy aid pop-up by removing its mediator by name,
 * so it stops receiving notifications.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BankruptcyAidCloseCommand : SimpleCommand
{

	public BankruptcyAidCloseCommand() : base()
	{
	}

	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->BankruptcyAidCloseCommand.Execute()");
		AppFacade.Instance.RemoveMediator(BankruptcyAidMediator.NAME);
	}
}
