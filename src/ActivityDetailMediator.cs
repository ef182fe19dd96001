/*
 * Fills the activity detail screen from PureMVC notifications. An init or page notification picks
 * an activity, asks ActivityProxy for its details, and sets the reward, paging buttons and an
 * empty description at once. The four detail-update notifications then fill the description, and
 * for the two ranking kinds also the rank list. The player's own rank comes from searching the
 * response list by uid, or by guild id for guild rankings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ActivityDetailMediator : Mediator, IMediator
{
    public new const string NAME = "ActivityDetailMediator";

    public ActivityDetailMediator(ActivityDetailView mainView)
        : base(ActivityDetailMediator.NAME, mainView)
    {

    }
    ActivityDetailView View
    {
        get
        {
            return (ActivityDetailView)ViewComponent;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(NotiConst.VIEW_ACTIVITY_DETAIL_INIT);
        list.Add(NotiConst.VIEW_ACTIVITY_DETAIL_PAGE);
        list.Add(NotiConst.VIEW_ACTIVITY_DETAIL_UPDATE_NORMAL);
        list.Add(NotiConst.VIEW_ACTIVITY_DETAIL_UPDATE_PERSION);
        list.Add(NotiConst.VIEW_ACITIVITY_RANK_ROLE_RANK);
        list.Add(NotiConst.VIEW_ACTIVITY_GUILD_RANK);
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case NotiConst.VIEW_ACTIVITY_DETAIL_INIT:
                {
                    // The bodies are cast directly, so the init body must be a string and the page
                    // body a boxed int, or the cast throws.
                    string id = (string)noti.Body;
                    ActivityDetailInfoById(id);
                }
                break;

            case NotiConst.VIEW_ACTIVITY_DETAIL_PAGE:
                {
                    int page = (int)noti.Body;
                    ActivityDetailInfoByPage(page);
                }
                break;

            case NotiConst.VIEW_ACTIVITY_DETAIL_UPDATE_NORMAL:
                {
                    ActivityDetailUpdateNormal(noti.Body as DailyActivityNormalDatailRes);
                }
                break;

            case NotiConst.VIEW_ACTIVITY_DETAIL_UPDATE_PERSION:
                {
                    ActivityDetailUpdatePersion(noti.Body as DailyActivityPersionDatailRes);
                }
                break;

            case NotiConst.VIEW_ACITIVITY_RANK_ROLE_RANK:
                {
                    ActivityDetailUpdateRank(noti.Body as DailyActivityRankDatailRes);
                }
                break;


            case NotiConst.VIEW_ACTIVITY_GUILD_RANK:
                {
                    ActivityDetailUpdateGuildRank(noti.Body as DailyActivityGuildRankDatailRes);
                }
                break;
         }
    }

    private void ActivityDetailInfoById(string id)
    {
        ActivityProxy proxy = AppFacade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;
        // The detail request is sent before the id is validated, so an unknown id still triggers
        // the request but returns without touching the view.
        proxy.SendActivityDetail(id);

        DailyActivityVo activity = proxy.GetActivity(id);
        if (activity == null)
        {
            Debug.LogFormat("Invalid Activity id = {0}", id);
            return;
        }

        enActivity type = (enActivity)int.Parse(activity.typeId);
        string title = ActivityUtil.GetTitle(type);

        string desc = string.Empty;

        int endTime = int.Parse(activity.endDateline) - TimeUtil.GetUtcTime();
        endTime = Mathf.Max(endTime, 0);

        // The position shown to the player is 1-based: the activity at index 0 of a list of 4 is
        // shown as 1 of 4.
        int curIndex = proxy.GetIndex(id) + 1;
        int totalCnt = proxy.GetActivityList().Count;

        // Clears any previous description. Only the update handlers below put new text into it.
        View.SetDesc(desc);

        Sprite rewardIcon = ActivityUtil.GetRewardIconSprite(type);
        string rewardValue = ActivityUtil.GetRewaradValue(activity);
        View.SetReward(rewardIcon, rewardValue);

        enActivityDatail detailType = ActivityUtil.GetDatailType(type);

        View.SetButton(false, curIndex, totalCnt);
    }

    private void ActivityDetailInfoByPage(int page)
    {
        ActivityProxy proxy = AppFacade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;

        var activityList = proxy.GetActivityList();
        // An empty list returns before any index math, since clamping would otherwise end at index
        // 0 of nothing.
        if (activityList.Count <= 0)
        {
            return;
        }

        // Converts the 1-based page into a list index clamped to the list. With 3 activities, page
        // 5 gives index 4, which min reduces to 2. Page 0 gives -1, which max raises to 0.
        int index = page - 1;
        index = Mathf.Min (activityList.Count - 1, index);
        index = Mathf.Max(0, index);

        DailyActivityVo activity = activityList[index];
        ActivityDetailInfoById(activity.id);
    }

    private void ActivityDetailUpdateNormal(DailyActivityNormalDatailRes res)
    {
        DailyActivityVo info = res.result.info;

        string desc = ActivityUtil.GetTextContent(info);
        View.SetDesc(desc);
    }

    private void ActivityDetailUpdatePersion(DailyActivityPersionDatailRes res)
    {
        string desc = ActivityUtil.GetTextContent(res);

        View.SetDesc(desc);
    }

    private void ActivityDetailUpdateRank(DailyActivityRankDatailRes res)
    {
        enActivity type = (enActivity)int.Parse(res.result.info.typeId);

        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        // The player limit comes from the event config entry whose key is the activity's typeId.
        int limit = configProxy.Cfg.Event.GetEvent(res.result.info.typeId).data.limit;

        // The rank stays -1 when the player's uid is not in the returned list. The loop stops at
        // the first match.
        int rank = -1;
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        foreach (var it in res.result.data.list)
        {
            if (it.profile.uid == userProxy.UserInfo.uid)
            {
                rank = it.rank;
                break;
            }
        }

        // The player's score arrives as text and is parsed here, so non-numeric text throws. In
        // the guild version the value is passed through as it is.
        string desc = ActivityUtil.GetTextContent (res.result.info, limit, int.Parse(res.result.data.value), rank);

        View.SetDesc(desc);

        View.SetRankData(res);
    }

    private void ActivityDetailUpdateGuildRank(DailyActivityGuildRankDatailRes res)
    {
        enActivity type = (enActivity)int.Parse(res.result.info.typeId);

        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        int limit = configProxy.Cfg.Event.GetEvent(res.result.info.typeId).data.limit;

        int rank = -1;

        GuildProxy proxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        int myGid = proxy.UserInfoResult.gid;
        // A gid of 0 or less skips the search, so a player without a guild always gets rank -1.
        if (myGid > 0)
        {
            foreach (var it in res.result.data.list)
            {
                if (it.profile.gid == myGid)
                {
                    rank = it.rank;
                    break;
                }
            }
        }

        string desc = ActivityUtil.GetTextContent(res.result.info, limit, res.result.data.value, rank);

        View.SetDesc(desc);

        View.SetRankData(res);
    }

}
