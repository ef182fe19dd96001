/*
 * Unregisters the task window's mediator by its name when the close notification is executed.
 */
using UnityEngine;
using PureMVC.Patterns;

public class TaskViewCloseCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->TaskViewCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator("TaskMediator");
    }
}
