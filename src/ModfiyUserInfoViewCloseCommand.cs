/*
 * Removes the user-info mediator by its name, which ends its notification handling.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

public class ModfiyUserInfoViewCloseCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		AppFacade.Instance.RemoveMediator("ModifyUserInfoMediator");
	}
}
