/*
 * Registers a FunctionAutoPlayMediator around the view passed as the notification body, and
 * removes it again by its NAME. FunctionAutoPlayView's constructor binds both commands to their
 * names.
 */
using UnityEngine;

public class FuncAutoPlayCommand : SimpleCommand, ICommand
{

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->FuncAutoPlayCommand.Execute()");

        FunctionAutoPlayView view = noti.Body as FunctionAutoPlayView;
        AppFacade.Instance.RegisterMediator(new FunctionAutoPlayMediator(view));
    }
}

public class FuncAutoPlayCloseCommand : SimpleCommand, ICommand
{

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->FuncAutoPlayCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator(FunctionAutoPlayMediator.NAME);
    }
}
