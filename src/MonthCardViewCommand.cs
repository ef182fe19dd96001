/*
 * Runs when the month card view wakes: takes the view from the notification body and registers a
 * new MonthCardMediator wrapping it.
 */
using UnityEngine;
using UnityEngine.UI;


public class MonthCardViewCommand : SimpleCommand, ICommand
{
    public MonthCardViewCommand()
    {
    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->MonthCardViewCommand.Execute()");
        MonthCardView mainView = noti.Body as MonthCardView;
        AppFacade.Instance.RegisterMediator(new MonthCardMediator(mainView));
    }

}
