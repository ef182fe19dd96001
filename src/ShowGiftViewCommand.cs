/*
 * One command registers a ShowGiftMediator for the ShowGiftView in the notification body. The
 * other removes that mediator by its name string, which must match the registered name.
 */
using UnityEngine;

public class ShowGiftViewCommand : SimpleCommand
{
	/// <summary>
	/// 執行指令
	/// </summary>
	/// <param name="noti"></param>
	public override void Execute(INotification noti)
	{
		Debug.Log("-- ShowGiftViewCommand");

		ShowGiftView view = noti.Body as ShowGiftView;
		AppFacade.Instance.RegisterMediator(new ShowGiftMediator(view));
	}
}

public class ShowGiftViewCloseCommand : SimpleCommand
{
	/// <summary>
	/// 執行指令
	/// </summary>
	/// <param name="noti"></param>
	public override void Execute(INotification noti)
	{
		AppFacade.Instance.RemoveMediator("ShowGiftMediator");
	}
}
