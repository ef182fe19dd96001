/*
 * Two commands that SignInView registers: one creates SignInMediator for the view in the
 * notification body, and the other removes it by name so it stops receiving sign-in notifications.
 */
using UnityEngine;

public class SignInViewCommand : SimpleCommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->SignInViewCommand.Execute()");
        SignInView view = noti.Body as SignInView;
        AppFacade.Instance.RegisterMediator(new SignInMediator(view));
    }
}

public class SignInViewCloseCommand : SimpleCommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->SignInViewCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator(SignInMediator.NAME);
    }
}
