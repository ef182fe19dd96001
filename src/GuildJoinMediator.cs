/*
 * Fills the guild join view with search results and starts name searches. A name search turns on
 * the view's waiting state and asks GuildProxy to search. A list update hides the waiting state,
 * then shows an empty message or binds rows through the dynamic scroll content. Each row gets its
 * capacity from the guild level config.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildJoinMediator : Mediator
{
    public new const string NAME = "GuildJoinMediator";

    public GuildJoinMediator(GuildJoinView mainView) : base(GuildJoinMediator.NAME, mainView)
    {
        
    }

    private GuildJoinView View
    {
        get { return (GuildJoinView)this.ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_guild_join_init_view");
        list.Add("view_guild_join_update_list_by_name");
        list.Add("view_guild_join_search");
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_guild_join_init_view":
                {
                    SetValue_InitView();
                    break;
                }
            case "view_guild_join_update_list_by_name":
                {
                    // The body must be a KeyValuePair of a string and a guild list; the string is
                    // passed to ShowEmptyList when there are no results.
                    ShowGuildList((KeyValuePair<string, List<GuildInfoProfile>>)noti.Body);
                    break;
                }
            case "view_guild_join_search":
                {
                    Serach((string)noti.Body);
                    break;
                }
        }
    }

    private void SetValue_InitView()
    {

    }

    void ShowGuildList(KeyValuePair<string, List<GuildInfoProfile>> content)
    {
        // The waiting state set by Serach is cleared first, so it ends on both the empty and the
        // filled path.
        View.HideWaiting();
        var guildList = content.Value;
        if (guildList == null || guildList.Count == 0)
        {
            View.ShowEmptyList(content.Key);
            return;
        }

        var contentShowCom = View.GetScrollDyanmicContent();
        // With no scroll component the list is left as it was, though the waiting state is already
        // cleared.
        if (contentShowCom == null) return;

        contentShowCom.initItemView = (nIndex, item) =>
        {
            if (nIndex < 0 || nIndex >= guildList.Count)
            {
                Debug.Log("ScrollDynamicContent bug #1");
                return;
            }
            var baseInfo = guildList[nIndex];
            var recordView = item.GetComponent<GuildJoinItemView>();
            if (recordView == null)
            {
                recordView = item.gameObject.AddComponent<GuildJoinItemView>();
            }
            var configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
            var cfg = configProxy.Cfg.Guild;
            // A level missing from the config yields null here, and the row then gets a MaxRoleNum
            // of 0.
            var vo = cfg.GetLevelVo(baseInfo.level);
            recordView.GuildId = baseInfo.gid;
            recordView.Country = baseInfo.country;
            recordView.GuildName = baseInfo.name;
            recordView.GuildLevel = baseInfo.level;
            recordView.Rank = baseInfo.rank;
            recordView.CurRoleNum = baseInfo.population;
            recordView.MaxRoleNum = vo == null ? 0 : vo.max_member;
            recordView.LeaderName = baseInfo.leaderProfile.name;
            recordView.LeaderRoleId = baseInfo.leaderUid;

            recordView.InitView();
        };
        contentShowCom.Init(guildList.Count);
    }

    void Serach(string name)
    {
        // Only an exact empty string is rejected here; any other text starts a search.
        if (name == string.Empty)
        {
            TipsNoticeView.getInstance.ShowTips("搜索名不能為空");
        }
        else
        {
            View.GuildListWaitingForRefresh();
            GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
            guildProxy.SendSearchByName(name);
        }
    }

    void ApplyForGuild(int guildId)
    {
        // The proxy is used without a null check, so GuildProxy must be registered before this
        // runs.
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        guildProxy.SendRequest(guildId);
    }
}
