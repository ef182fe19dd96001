/*
 * Registers an ExchangeContributionMediator around the ExchangeContributionView sent as the
 * notification body; the as cast leaves the view null for any other body type.
 */
using UnityEngine;

public class GuildChangeContributionViewCommand : SimpleCommand
{

    public GuildChangeContributionViewCommand()
    {
    }

    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        Debug.Log("Command----->AddViewCommand.Execute()");

        //获得参数
        ExchangeContributionView exchange = noti.Body as ExchangeContributionView;

        AppFacade.Instance.RegisterMediator(new ExchangeContributionMediator(exchange));
    }
}
