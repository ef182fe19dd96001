/*
 * Runs with a VipGiftView as the notification body and registers a VipGiftMediator bound to that
 * view.
 */
using DG.Tweening;
using UnityEngine;

public class VipGiftViewCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        Debug.Log("Command----->VipGiftViewCommand.Execute()");
        var body = notification.Body as VipGiftView;
        AppFacade.Instance.RegisterMediator(new VipGiftMediator(body));
    }
}
