/*
 * Two commands tie MailMediator's lifetime to the mail view. One registers the mediator with the
 * view passed as the notification body; the other removes it by name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class MailViewCommand : SimpleCommand, ICommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->MailViewCommand.Execute()");

        MailView mailView = noti.Body as MailView;

        AppFacade.Instance.RegisterMediator(new MailMediator(mailView));
    }
}

public class MailViewCloseCommand : SimpleCommand, ICommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->MailViewCloseCommand.Execute()");

        AppFacade.Instance.RemoveMediator(MailMediator.NAME);
    }
}
