/*
 * Registers a GuildApplyForMediator built around the GuildApplyForView sent as the notification
 * body; any other body type gives it a null view.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GuildApplyForCommand : SimpleCommand
{

    public GuildApplyForCommand()
    {
    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->GuildApplyForCommand.Execute()");

        //获得参数
        GuildApplyForView view = noti.Body as GuildApplyForView;

        AppFacade.Instance.RegisterMediator(new GuildApplyForMediator(view));
    }
}
