/*
 * Removes the mediator registered as GuildMemberMgrMediator; the name string must match the one it
 * was registered under.
 */
using UnityEngine;

public class GuildMemberMgrCloseCommand : SimpleCommand
{

    public GuildMemberMgrCloseCommand()
    {
    }

    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->GuildMemberMgrCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator("GuildMemberMgrMediator");
    }
}
