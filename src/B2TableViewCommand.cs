/*
 * Registers a B2TableMediator for the B2TableView carried in the notification body.
 */
using UnityEngine;

///
/// B2遊戲桌Command
/// 
public class B2TableViewCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		B2TableView view = noti.Body as B2TableView;
		AppFacade.Instance.RegisterMediator(new B2TableMediator(view));
	}
}
