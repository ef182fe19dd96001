/*
 * Creates and registers the SettingMediator for the SettingView sent as the notification body.
 */
using UnityEngine;

public class SettingViewCommand : SimpleCommand
{
    public override void Execute(INotification noti)
    {
        SettingView view = noti.Body as SettingView;
        AppFacade.Instance.RegisterMediator(new SettingMediator(view));
    }
}
