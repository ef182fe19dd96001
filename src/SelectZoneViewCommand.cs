/*
 * Defines one command that registers SelectZoneMediator for the view carried in the notification
 * body, and another that removes it by name.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SelectZoneViewCommand : SimpleCommand, ICommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->SelectZoneViewCommand.Execute()");
        // The body is the view itself, sent from SelectZoneView.Awake.
        SelectZoneView mainView = noti.Body as SelectZoneView;
        AppFacade.Instance.RegisterMediator(new SelectZoneMediator(mainView));
    }
}

public class SelectZoneViewCloseCommand : SimpleCommand, ICommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->SelectZoneViewCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator(SelectZoneMediator.NAME);
    }
}
