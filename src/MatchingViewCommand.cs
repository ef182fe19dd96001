/*
 * Defines the commands that add and remove MatchingMediator, plus constants for four seats, four
 * games per match and the missing-player badge images.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MatchingViewCommand : SimpleCommand, ICommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->MatchingViewCommand.Execute()");
        MatchingView mainView = noti.Body as MatchingView;
        AppFacade.Instance.RegisterMediator(new MatchingMediator(mainView));
    }
}

public class MatchingViewCloseCommand : SimpleCommand, ICommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->MatchingViewCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator(MatchingMediator.NAME);
    }
}

public class SelectConst
{
    public const int FullGameTimes = 4;

    public const int FullMan = 4;

    /// <summary>
    /// Indexed by missing-player count from 1 to 3; index 0 is never read, because a full room
    /// hides the badge first.
    /// </summary>
    public static string[] MatchingNumImg = { string.Empty, "pk_msz_8_1", "pk_msz_8_2", "pk_msz_8_3" };
}
