/*
 * Removes the mediator registered as GuildDeclarationMediator from the facade; the name string
 * must match its registration name exactly.
 */
using UnityEngine;

public class GuildDeclarationCloseCommand : SimpleCommand
{

    public GuildDeclarationCloseCommand()
    {
    }

    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->GuildDeclarationCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator("GuildDeclarationMediator");
    }
}
