/*
 * Registers the results mediator for the AllResultView sent from its Awake. The close command
 * removes that mediator when the view's fade ends.
 */
using UnityEngine;

public class AllResultViewCommand : SimpleCommand
{
    /// <summary>
    /// 執行指令
    /// </summary>
    /// <param name="noti"></param>
    public override void Execute(INotification noti)
    {
        Debug.Log("-- AllResultViewCommand");

        AllResultView view = noti.Body as AllResultView;
        AppFacade.Instance.RegisterMediator(new AllResultMediator(view));
    }
}

public class AllResultViewCloseCommand : SimpleCommand
{
    /// <summary>
    /// 執行指令
    /// </summary>
    /// <param name="noti"></param>
    public override void Execute(INotification noti)
    {
        // Closing the results also removes the table mediator, so both stop receiving
        // notifications.
        AppFacade.Instance.RemoveMediator("B2TableMediator");
        AppFacade.Instance.RemoveMediator(AllResultMediator.NAME);
    }
}
