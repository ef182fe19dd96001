/*
 * Removes the mediator registered as GuildApplyForMediator; the string must match its registration
 * name exactly.
 */
using UnityEngine;

public class GuildApplyForCloseCommand : SimpleCommand
{

    public GuildApplyForCloseCommand()
    {
    }

    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->GuildApplyForCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator("GuildApplyForMediator");
    }
}
