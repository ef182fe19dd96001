/*
 * Removes the avatar view's mediator by its registered name, so it stops receiving notifications.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ChangeAvatarViewCloseCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		AppFacade.Instance.RemoveMediator("ChangeAvatarMediator");
	}
}
