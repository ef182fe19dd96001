/*
 * Removes the mediator registered as "UserInfoMediator", ending its notification handling.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class UserInfoViewCloseCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		AppFacade.Instance.RemoveMediator("UserInfoMediator");
	}
}
