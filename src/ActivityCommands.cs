/*
 * Holds activity type keys and the two PureMVC commands that open and close the activity detail
 * screen. The open command wraps the ActivityDetailView carried in the notification body in a new
 * ActivityDetailMediator and registers it. The close command removes that mediator by its NAME.
 * Opening and closing must pair up, because only one mediator under that name is managed at a
 * time.
 */
using UnityEngine;

public class ActivityConst
{
    public const string ActivityType_Rank = "rank";                 //排行榜
    public const string ActivityType_GuildRank = "guild_rank";      //工會排行榜
    public const string ActivityType_Buff = "buff";                 //增益
    public const string ActivityType_Event = "event";               //抽獎
}

public class ActivityDetailViewCommand : SimpleCommand, ICommand
{
    public ActivityDetailViewCommand()
    {

    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->ActivityDetailViewCommand.Execute()");
        // If the body is not an ActivityDetailView, the as-cast yields null and the mediator is
        // registered without a view.
        ActivityDetailView activityDetailView = noti.Body as ActivityDetailView;
        AppFacade.Instance.RegisterMediator(new ActivityDetailMediator(activityDetailView));

    }
}

public class ActivityDetailViewCloseCommand : SimpleCommand, ICommand
{
    public ActivityDetailViewCloseCommand()
    {

    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->ActivityDetailViewCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator(ActivityDetailMediator.NAME);
    }
}
