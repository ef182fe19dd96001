using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.Networking;

public class ChangeAvatarViewCloseCommand : SimpleCommand, ICommand
{
	public override void Execute(INotification noti)
	{
		AppFacade.Instance.RemoveMediator("ChangeAvatarMediator");
	}
}
