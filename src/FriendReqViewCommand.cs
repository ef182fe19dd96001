/*
 * Wraps the FriendReqView passed as the notification body in a new FriendReqMediator and registers
 * that mediator with the facade.
 */
using UnityEngine;

public class FriendReqViewCommand : SimpleCommand
{

    public FriendReqViewCommand()
    {
    }

    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->AddViewCommand.Execute()");

        //获得参数
        FriendReqView FriendView = noti.Body as FriendReqView;

        AppFacade.Instance.RegisterMediator(new FriendReqMediator(FriendView));
    }
}
