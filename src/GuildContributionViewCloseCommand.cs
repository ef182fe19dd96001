/*
 * Removes the mediator registered as GuildContributionMediator from the facade; the name string
 * must match its registration name exactly.
 */
using UnityEngine;

public class GuildContributionViewCloseCommand : SimpleCommand
{

    public GuildContributionViewCloseCommand()
    {
    }

    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->GuildContributionViewCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator("GuildContributionMediator");
    }
}
