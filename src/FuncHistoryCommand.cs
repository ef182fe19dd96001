/*
 * Four commands attach and detach the mediators for the card-record and play-history popups. Each
 * open command takes the view from the notification body and registers a new mediator that wraps
 * it. Each close command removes that mediator by its NAME constant. The views' constructors bind
 * these commands to their notification names.
 */
using UnityEngine;

public class FuncRecordCommand : SimpleCommand, ICommand
{

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->FuncRecordCommand.Execute()");

        // The as-cast gives null when the body is not a FunctionRecordView, and the mediator is
        // then built around null.
        FunctionRecordView view = noti.Body as FunctionRecordView;
        AppFacade.Instance.RegisterMediator(new FunctionRecordMediator(view));
    }
}

public class FuncRecordCloseCommand : SimpleCommand, ICommand
{

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->FuncRecordCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator(FunctionRecordMediator.NAME);
    }
}

public class FuncHistoryCommand : SimpleCommand, ICommand
{

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->FuncHistoryCommand.Execute()");

        // The body is the FunctionHistoryView that sent this command from its Awake.
        FunctionHistoryView view = noti.Body as FunctionHistoryView;
        AppFacade.Instance.RegisterMediator(new FunctionHistoryMediator(view));
    }
}

public class FuncHistoryCloseCommand : SimpleCommand, ICommand
{

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->FuncHistoryCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator(FunctionHistoryMediator.NAME);
    }
}
