/*
 * Removes the mediator registered as GuildCreateMediator; the name string must match the one it
 * was registered under.
 */
using UnityEngine;

public class GuildCreateViewCloseCommand : SimpleCommand
{

    public GuildCreateViewCloseCommand()
    {
    }

    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->GuildCreateViewCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator("GuildCreateMediator");
    }
}
