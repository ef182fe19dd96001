/*
 * One command registers a RoundResultMediator for the RoundResultView in the notification body.
 * The other removes it by the name string.
 */
using UnityEngine;

public class RoundResultViewCommand : SimpleCommand
{
    /// <summary>
    /// 執行指令
    /// </summary>
    /// <param name="noti"></param>
    public override void Execute(INotification noti)
    {
        Debug.Log("-- RoundResultViewCommand");

        RoundResultView view = noti.Body as RoundResultView;
        AppFacade.Instance.RegisterMediator(new RoundResultMediator(view));
    }
}


public class RoundResultViewCloseCommand : SimpleCommand
{
    /// <summary>
    /// 執行指令
    /// </summary>
    /// <param name="noti"></param>
    public override void Execute(INotification noti)
    {
        // This must equal the mediator's registered name, or nothing is removed.
        AppFacade.Instance.RemoveMediator("RoundResultMediator");
    }
}
