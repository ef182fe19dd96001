/*
 * Removes ChangeTitleMediator by its registered name, which stops its notification handling.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ChangeTitleViewCloseCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		AppFacade.Instance.RemoveMediator("ChangeTitleMediator");
	}
}
