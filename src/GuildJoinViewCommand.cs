/*
 * Registers a GuildJoinMediator around the GuildJoinView sent as the notification body; any other
 * body type gives it a null view.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GuildJoinViewCommand : SimpleCommand
{

    public GuildJoinViewCommand()
    {
    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->GuildJoinViewCommand.Execute()");

        //获得参数
        GuildJoinView view = noti.Body as GuildJoinView;

        AppFacade.Instance.RegisterMediator(new GuildJoinMediator(view));
    }
}
