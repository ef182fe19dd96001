/*
 * Removes the bankruptcy mediator by its name when the close notification is handled.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BankruptcyCloseCommand : SimpleCommand
{

	public BankruptcyCloseCommand() : base()
	{
	}

	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->BankruptcyCloseCommand.Execute()");
		AppFacade.Instance.RemoveMediator(BankruptcyMediator.NAME);
	}
}
