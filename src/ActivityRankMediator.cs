/*
 * Connects the activity rank view to notifications. It accepts either a player-rank or a
 * guild-rank detail response, whether on init or on later updates. Both paths set the title from
 * the activity type, decide whether rewards show from the weekday of the activity's start time,
 * and pass the rank data to the matching view method.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ActivityRankMediator : Mediator, IMediator
{
    /// <summary>
    /// ActivityRankCloseCommand removes the mediator by this constant.
    /// </summary>
    public new const string NAME = "ActivityRankMediator";

    private static Dictionary<string, int> InstalledModules;

    public ActivityRankMediator(ActivityRankView mainView) : base(NAME, mainView)
    {
    }

    /// <summary>
    /// 获取View组件
    /// </summary>
    private ActivityRankView View
    {
        get { return (ActivityRankView) ViewComponent; }
    }

    #region 系统方法

    /// <summary>
    /// 当Mediator被注册时此方法被调用
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// 列出此 Mediator 所有关注的消息的名称
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> notificationList = new List<string>();
        notificationList.Add("view_activity_rank_init");
        notificationList.Add("view_activity_rank_update_role_rank");
        notificationList.Add("view_daily_detail_update_guild_rank");
        return notificationList;
    }

    /// <summary>
    /// 处理外界触发的消息
    /// </summary>
    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_activity_rank_init":
                // The init body may be either response type, so SetInitData decides which path to
                // take.
                SetInitData(noti.Body);
                break;
        
            case "view_activity_rank_update_role_rank":
                UpdateRoleRank(noti.Body as DailyActivityRankDatailRes);
                break;
                
            case "view_daily_detail_update_guild_rank":
                UpdateGuildRank(noti.Body as DailyActivityGuildRankDatailRes);
                break;

            default: break;
        }
    }
    #endregion

    private void SetInitData(object content)
    {
        // The body is tested as a player-rank response first. Anything else goes down the
        // guild-rank path.
        DailyActivityRankDatailRes p = content as DailyActivityRankDatailRes;
        if (p != null)
        {
            UpdateRoleRank(p);
        }
        else
        {
            DailyActivityGuildRankDatailRes d = content as DailyActivityGuildRankDatailRes;
            UpdateGuildRank(d);
        }
    }

    private void UpdateRoleRank(DailyActivityRankDatailRes res)
    {
        // Parses the string typeId to an integer and casts it to enActivity to look up the title.
        enActivity t = (enActivity)(int.Parse(res.result.info.typeId));
        string title = ActivityUtil.GetTitle(t);
        View.SetTitle(title);

        // startDateline is a string, parsed to an int and turned into a DateTime by TimeUtil.
        int startDateline = int.Parse(res.result.info.startDateline);
        System.DateTime startDateTime = TimeUtil.GetLocalDateTimeFromUtc(startDateline);
        // Rewards show only when the start falls on a Saturday or Sunday. A start on Saturday
        // gives true, and one on Friday gives false.
        bool hasReward = startDateTime.DayOfWeek == System.DayOfWeek.Sunday || startDateTime.DayOfWeek == System.DayOfWeek.Saturday;
        
        View.ShowRoleRank(hasReward, res.result.data);
    }
    
    private void UpdateGuildRank(DailyActivityGuildRankDatailRes res)
    {
        enActivity t = (enActivity)(int.Parse(res.result.info.typeId));
        string title = ActivityUtil.GetTitle(t);
        View.SetTitle(title);
        
        int startDateline = int.Parse(res.result.info.startDateline);
        System.DateTime startDateTime = TimeUtil.GetLocalDateTimeFromUtc(startDateline);
        // Uses the same weekend rule as the player path, so both rankings agree on whether rewards
        // show.
        bool hasReward = startDateTime.DayOfWeek == System.DayOfWeek.Sunday || startDateTime.DayOfWeek == System.DayOfWeek.Saturday;
        
        View.ShowGuildRank(hasReward, res.result.data);
    }
}
