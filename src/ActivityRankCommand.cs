/*
 * Two commands handle the rank view. One registers an ActivityRankMediator around the view carried
 * in the notification body, and the other removes that mediator by its NAME.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ActivityRankCommand : SimpleCommand, ICommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->RankViewCommand.Execute()");
        
        ActivityRankView mainView = noti.Body as ActivityRankView;

        AppFacade.Instance.RegisterMediator(new ActivityRankMediator(mainView));
    }
}

public class ActivityRankCloseCommand : SimpleCommand, ICommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->ActivityRankCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator(ActivityRankMediator.NAME);
    }
}
