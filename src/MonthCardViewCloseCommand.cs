/*
 * Unregisters the month card mediator by name, so it no longer receives month card notifications.
 */
using UnityEngine;
using UnityEngine.UI;


public class MonthCardViewCloseCommand : SimpleCommand, ICommand
{
    public MonthCardViewCloseCommand()
    {
    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->MonthCardViewCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator("MonthCardMediator");
    }
}
