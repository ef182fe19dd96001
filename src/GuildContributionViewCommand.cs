/*
 * Registers a GuildContributionMediator around the GuildContributionView carried as the
 * notification body; the as cast leaves the view null when the body has another type.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GuildContributionViewCommand : SimpleCommand
{

    public GuildContributionViewCommand()
    {
    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->GuildContributionViewCommand.Execute()");

        //获得参数
        GuildContributionView view = noti.Body as GuildContributionView;

        AppFacade.Instance.RegisterMediator(new GuildContributionMediator(view));
    }
}
