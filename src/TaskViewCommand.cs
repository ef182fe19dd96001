/*
 * Registers a TaskMediator wrapping the TaskView that its Awake sent as the notification body.
 */
using UnityEngine;
using PureMVC.Patterns;

public class TaskViewCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->TaskViewCommand.Execute()");

        TaskView view = noti.Body as TaskView;

        AppFacade.Instance.RegisterMediator(new TaskMediator(view));
    }
}
