/*
 * Manages the mediator's lifetime. RankViewCommand, bound to VIEW_RANK by RankView, registers a
 * RankMediator for the view carried in the notification body. RankViewCloseCommand removes that
 * mediator by its NAME.
 */
using UnityEngine;

public class RankViewCommand : SimpleCommand, ICommand
{
    public RankViewCommand()
        : base()
    {

    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->RankViewCommand.Execute()");
        // The as cast yields null if the body is not a RankView.
        RankView view = noti.Body as RankView;
        AppFacade.Instance.RegisterMediator(new RankMediator(view));
    }
}
//===============================================
public class RankViewCloseCommand : SimpleCommand, ICommand
{
    public RankViewCloseCommand()
        : base()
    {

    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->RankViewCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator(RankMediator.NAME);
    }
}
