/*
 * Registers a B2TableMediator for the B2TableView carried in the notification body, in place of one
 * left from a table the program restarted from.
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
		AppFacade.Instance.RemoveMediator(B2TableMediator.NAME);
		AppFacade.Instance.RegisterMediator(new B2TableMediator(view));
	}
}
