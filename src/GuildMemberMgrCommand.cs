/*
 * Registers a GuildMemberMgrMediator around the GuildMemberMgrView sent as the notification body;
 * any other body type gives it a null view.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GuildMemberMgrCommand : SimpleCommand
{

    public GuildMemberMgrCommand()
    {
    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->GuildMemberMgrCommand.Execute()");

        //获得参数
        GuildMemberMgrView view = noti.Body as GuildMemberMgrView;

        AppFacade.Instance.RegisterMediator(new GuildMemberMgrMediator(view));
    }
}
