/*
 * Wraps the BankruptcyView passed as notification body in a new BankruptcyMediator and registers
 * it with the facade.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BankruptcyCommand : SimpleCommand
{

	public BankruptcyCommand() : base()
	{
	}

	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->BankruptcyCommand.Execute()");
		BankruptcyView view = noti.Body as BankruptcyView;
		AppFacade.Instance.RegisterMediator(new BankruptcyMediator(view));
	}
}
