/*
 * Wraps the FriendAddView passed as the notification body in a new FriendAddMediator and registers
 * that mediator with the facade.
 */
using UnityEngine;

public class FriendAddViewCommand : SimpleCommand
{

    public FriendAddViewCommand()
    {
    }

    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->AddViewCommand.Execute()");

        //获得参数
        FriendAddView FriendView = noti.Body as FriendAddView;
        AppFacade.Instance.RegisterMediator(new FriendAddMediator(FriendView));
    }
}
