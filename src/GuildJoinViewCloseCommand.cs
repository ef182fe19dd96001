/*
 * Removes the mediator registered as GuildJoinMediator; the name string must match the one it was
 * registered under.
 */
using UnityEngine;

public class GuildJoinViewCloseCommand : SimpleCommand
{

    public GuildJoinViewCloseCommand()
    {
    }

    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->GuildJoinViewCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator("GuildJoinMediator");
    }
}
