using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.Networking;

public class UserInfoViewCloseCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		AppFacade.Instance.RemoveMediator("UserInfoMediator");
	}
}
