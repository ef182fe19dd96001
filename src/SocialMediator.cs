/*
 * Drives a social screen with guild and friend panels. HandleNotification sends each subscribed
 * name either to a GuildProxy or FriendProxy request, for the req and send names, or to a redraw
 * of SocialView from proxy data when a res, set or update name arrives. Each method fetches the
 * proxies it needs from AppFacade when it runs. m_guidTog records which guild sub-tab (member,
 * apply-for, history) is selected, and the member, application and history refreshes redraw only
 * while their own tab is selected. Friend deletion collects selected uids in m_deleteFriendUids
 * across selection notifications, and the send notification empties it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SocialMediator : Mediator, IMediator
{
	/// <summary>
	/// Hides the base NAME with new and is the key passed to the base constructor, so the mediator
	/// is registered and retrieved under this string.
	/// </summary>
	public new const string NAME = "SocialMediator";

    /// <summary>
    /// Friend uids picked for deletion, stored as strings. List.Add does not check for duplicates,
    /// so each select adds one entry and each deselect removes only the first match.
    /// </summary>
    private List<string> m_deleteFriendUids = new List<string>();

    /// <summary>
    /// Selected guild sub-tab, starting at Member. It is set by the OnInitGuild methods and read by
    /// InitGuildTog and the guarded refresh methods.
    /// </summary>
    private enGuildTog m_guidTog = enGuildTog.Member;

	/// <summary>
	/// The view is handed to the base Mediator as its view component and read back through the View
	/// property.
	/// </summary>
	public SocialMediator(SocialView mainView) : base(NAME, mainView)
	{
    }

    SocialView View
    {
        // The cast depends on the constructor having been given a SocialView; any other component
        // throws InvalidCastException here.
        get { return (SocialView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        // A new list is built on every call. Names are matched case-sensitively against the switch
        // in HandleNotification, so the lowercase and uppercase forms must be kept exactly as
        // written.
        IList<string> mNotifications = new List<string>();
        mNotifications.Add("view_social_init_view");

        mNotifications.Add("view_guild_send_recommend_req");//推荐界面
        mNotifications.Add("view_guild_send_leave_req");//离开公会
        mNotifications.Add("view_guild_send_leave_res");//离开公会
        mNotifications.Add("view_guild_send_update_introduction_req");//宣言
        mNotifications.Add("view_guild_send_update_introduction_res");//宣言
        mNotifications.Add("view_guild_send_history_req");//历史
        mNotifications.Add("view_guild_send_history_res");//历史
        mNotifications.Add("view_guild_send_exchange_reward_req");//贡献
        mNotifications.Add("view_guild_send_exchange_reward_res");//贡献
        mNotifications.Add("command_guild_declaration_comfirm");//宣言点击确定
        mNotifications.Add("view_guild_close_guild_ui");
        mNotifications.Add("view_guild_send_update_country_req");
        mNotifications.Add("view_guild_send_update_country_res");
        mNotifications.Add("view_guild_send_upgrade_req");//公会等级
        mNotifications.Add("view_guild_send_upgrade_res");//公会等级
        mNotifications.Add("view_guild_check_member_tips");//红点

        mNotifications.Add("view_guild_close_guild_ui");
        mNotifications.Add("view_guild_join_update_list_by_country");
        mNotifications.Add("view_guild_join_refreash");
        mNotifications.Add("view_guild_join_change_country");
        mNotifications.Add("view_guild_join_apply_for");

        mNotifications.Add("view_guild_member_set_data");
        mNotifications.Add("view_guild_apply_for_SET_data");


        mNotifications.Add("view_guild_member_on_kick");
        mNotifications.Add("view_guild_member_send_kick_sure");
        mNotifications.Add("view_guild_on_dismiss_guild");
        mNotifications.Add("view_guild_member_on_change_position");

        mNotifications.Add("view_guild_apply_for_answer");

        mNotifications.Add("VIEW_SOCIAL_UPDATE_FRIEND_COUNT");
        mNotifications.Add("VIEW_SOCIAL_UPDATE_FRIEND_LIST");
        mNotifications.Add("VIEW_FRIEND_DEL_SELECT");
        mNotifications.Add("VIEW_FRIEND_DEL_SEND_DEL");
        mNotifications.Add("VIEW_FRIEND_DEL_SEND_DEL_RES");
        mNotifications.Add("view_update_coin_gen");
        mNotifications.Add("VIEW_GUILD_INIT_APPLE_FOR");
        mNotifications.Add("VIEW_GUILD_INIT_MEMBER");
        mNotifications.Add("VIEW_GUILD_INIT_HISTORY");
        return mNotifications;
    }

    public override void HandleNotification(INotification noti)
    {
        // Bodies are unboxed or cast per case. Direct casts such as (int) throw on a body of the
        // wrong type, while the as casts pass null on. Example: view_guild_apply_for_answer with
        // body (42, true) calls OnRequestAnswer(42, true), which sends state "accept".
        switch (noti.Name)
        {
            case "view_update_coin_gen":
                UpdateCurrency();
                break;

            case "view_social_init_view":
                OnInitGuildView();
                break;

            case "view_guild_send_recommend_req":
                OnRecommend();
                break;

            case "view_guild_send_leave_req":
                SendLevel();
                break;

            case "view_guild_send_leave_res":
                SendLevelRes();
                break;

            case "view_guild_send_update_introduction_req":
                SendUpdateIntroduction((string)noti.Body);
                break;

            case "view_guild_send_update_introduction_res":
                SendUpdateIntroductionRes((string)noti.Body);
                break;

            case "view_guild_send_history_req":
                SendHistory();
                break;

            case "view_guild_send_history_res":
                SendHistoryRes();
                break;

            case "view_guild_send_exchange_reward_req":
                SendExchangeReward();
                break;

            case "view_guild_send_exchange_reward_res":
                SendExchangeRewardRes();
                break;


            case "view_guild_send_update_country_req":
                SendUpdateCountry(noti.Body as CountryResVo);
                break;

            case "view_guild_send_update_country_res":
                SendUpdateCountryRes(noti.Body as CountryResVo);
                break;


            case "view_guild_check_member_tips":
                OnSetApplyForTips((int)noti.Body);
                break;

            case "view_guild_close_guild_ui":
                OnCloseUI();
                break;

            case "view_guild_send_upgrade_req":
                SendUpgrade();
                break;

            case "view_guild_send_upgrade_res":
                SendUpgradeRes((int)noti.Body);
                break;
            case "view_guild_join_update_list_by_country":
                ShowGuildList(noti.Body as List<GuildInfoProfile>);
                break;

            case "view_guild_join_refreash":
                OnRefreashGuildList();
                break;

            case "view_guild_join_change_country":
                SelectRecommandCountry(noti.Body as CountryResVo);
                break;

            case "view_guild_join_apply_for":
                OnApplyForGuild((int)noti.Body);
                break;


            case "view_guild_member_set_data":
                SetMember();
                break;

            case "view_guild_apply_for_SET_data":
                OnSetApplyFor();
                break;
            case "view_guild_member_on_kick":
                ShowKickMemberUI((string)noti.Body);
                break;
            case "view_guild_on_dismiss_guild":
                OnDismissGuild();
                break;
            case "view_guild_member_on_change_position":
                SendChangePosition((KeyValuePair<string, string>)noti.Body);
                break;

            case "view_guild_member_send_kick_sure":
                SendKick((string)noti.Body);
                break;

            case "view_guild_apply_for_answer":
                KeyValuePair<int, bool> pair = (KeyValuePair<int, bool>)noti.Body;
                OnRequestAnswer(pair.Key, pair.Value);
                break;

            // This name is subscribed to but handled with no action.
            case "VIEW_SOCIAL_UPDATE_FRIEND_COUNT":
                break;

            case "VIEW_SOCIAL_UPDATE_FRIEND_LIST":
                OnUpdateFriend();
                break;

            case "VIEW_FRIEND_DEL_SELECT":
                OnSelectDeleteFriends((KeyValuePair<bool, int>)noti.Body);
                break;

            case "VIEW_FRIEND_DEL_SEND_DEL":
                OnFriendDelete();
                break;

            case "VIEW_FRIEND_DEL_SEND_DEL_RES":
                OnDeleteFriendRes();
                break;

            case "VIEW_GUILD_INIT_APPLE_FOR":
                OnInitGuildAppleFor();
                break;


            case "VIEW_GUILD_INIT_MEMBER":
                OnInitGuildMember();
                break;
            case "VIEW_GUILD_INIT_HISTORY":
                OnInitGuildHistor();
                break;
            case "VIEW_GUILD_CHANGE_CONTRIBUTE_OPEN_UI":
                OnOpenExchangeContributionView();
                break;
        }
    }

    public void OnInitGuildAppleFor()
    {
        // The list is cleared before the tab switch. If the proxy has no RequestList yet,
        // OnSetApplyFor returns early and the list stays empty until view_guild_apply_for_SET_data
        // arrives.
        View.ClearGuildList();
        m_guidTog = enGuildTog.AppleFor;
        OnSetApplyFor();
    }

    public void OnInitGuildMember()
    {
        // The tab is set before the null check, so a later view_guild_member_set_data still draws
        // members through SetMember even when none were cached yet.
        m_guidTog = enGuildTog.Member;
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (guildProxy.Members == null)
        {
            return;
        }
        View.SetValue_Member(guildProxy.Members);
    }

    public void OnInitGuildHistor()
    {
        m_guidTog = enGuildTog.History;
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // History is passed as the proxy holds it, with no null check and no tab guard, since this
        // call itself selects the History tab.
        View.SetValue_History(guildProxy.History);
    }


    /// <summary>
    /// 初始化Tog按钮选项
    /// </summary>
    public void InitGuildTog()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // The view selects the tab first and the panel is filled after. AppleFor and History reuse
        // their init methods, which set m_guidTog to the value it already has. Member and any
        // other value show the waiting indicator when members are not loaded yet, and draw them
        // otherwise.
        View.InitGuildTog(m_guidTog);
        switch (m_guidTog)
        {
            case enGuildTog.AppleFor: OnInitGuildAppleFor(); break;
            case enGuildTog.History: OnInitGuildHistor(); break;
            case enGuildTog.Member:
                if (guildProxy.Members == null)
                {
                    View.ShowGuildJoinedWaiting(true);
                }
                else
                {
                    View.SetValue_Member(guildProxy.Members);
                }
                break;
            default:
                if (guildProxy.Members == null)
                {
                    View.ShowGuildJoinedWaiting(true);
                }
                else
                {
                    View.SetValue_Member(guildProxy.Members);
                }
                break;
        }
    }

    #region private method

    /// <summary>
    /// 公会界面初始化
    /// </summary>
    void OnInitGuildView()
    {
        // The guild panels are set up only when both GuildProxy and ConfigProxy are registered.
        // The currency refresh at the end runs in every case.
        Debug.Log("---- OnInitGuildView m_guidTog" + m_guidTog);
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;

        if (guildProxy != null)
        {
            //工会通知初始界面为推荐
            if (configProxy != null)
            {
                // A guild id above 0 counts as joined. Example: Gid 0 gives the not-joined layout,
                // with the user's own country preselected for recommendations.
                bool bIsJoinGuild = guildProxy.Gid > 0 ? true : false;
                View.SetValue_InitView(bIsJoinGuild);
                if (bIsJoinGuild)
                {
                    View.SetValue_Info(guildProxy.Info, configProxy.Cfg.Guild);
                    View.SetValue_History(guildProxy.History);
                    View.SetValue_Contribution(guildProxy.UserInfoResult.contribution, guildProxy.UserInfoResult.totalContribution);
                    // InitGuildTog runs before SendMembers, so if no members are cached the member
                    // tab shows its waiting state while the members request is out.
                    InitGuildTog();
                    guildProxy.SendMembers();
                    // Leaders and co-leaders also request pending applications, and get the
                    // check-member button with its badge reset to 0. Every other role has the
                    // button hidden.
                    if (guildProxy.UserInfoResult.role == GuildConst.Leader || guildProxy.UserInfoResult.role == GuildConst.Coleader)
                    {
                        Debug.Log("SendListRequests 3");
                        guildProxy.SendListRequests();
                        View.SetCheckMemberBtnAcitive(true);
                        View.SetValue_CheckMemberTips(0);
                    }
                    else
                    {
                        View.SetCheckMemberBtnAcitive(false);
                    }
                }
                else
                {
                    if (userProxy != null)
                    {
                        string country = userProxy.UserInfo.country;
                        View.SetValue_RecommandCountry(country);
                    }
                }
            }
        }

        UpdateCurrency();
    }

    /// <summary>
    /// Sends the kick right away with no confirmation. ShowKickMemberUI and the
    /// view_guild_member_send_kick_sure notification both lead here.
    /// </summary>
    void SendKick(string uid)
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        guildProxy.SendKick(uid);
    }

    void SendChangePosition(KeyValuePair<string, string> kVal)
    {
        // The pair carries the target uid as Key and the role string as Value. The guild id comes
        // from the current user's own guild info.
        string uid = kVal.Key;
        string role = kVal.Value;
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        guildProxy.SendChangeRole(guildProxy.UserInfoResult.gid, uid, role);
    }

    void ShowKickMemberUI(string uid)
    {
        Debug.Log("ShowKickMemberUI");
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // A uid that is not a known member is logged and dropped, so no kick request is sent for
        // it.
        GuildMemberVo memberVo = guildProxy.GetMember(uid);
        if (memberVo == null)
        {
            Debug.LogFormat("Kick Member Error, uid = {0}", uid);
            return;
        }

        SendKick(uid);
    }

    void OnDismissGuild()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        MessageBoxTitleCallback msgBoxCallback = new MessageBoxTitleCallback();
        msgBoxCallback.title = StringUtil.GetI18nText("txt_guild_dismiss_title");
        // Without a loaded member list the method returns before showing anything, because the
        // dialog text needs the member count.
        if (guildProxy.Members == null)
        {
            return;
        }
        int createtime = guildProxy.Info.createDateline;
        // createDateline is read as a UTC timestamp and converted to local time. {0:d} formats it
        // with the current culture's short date pattern.
        System.DateTime dt = TimeUtil.GetLocalDateTimeFromUtc(createtime);
        string dataStr = string.Format("{0:d}", dt);
        msgBoxCallback.content = string.Format(StringUtil.GetI18nText("txt_guild_dismiss_content"), dataStr, guildProxy.Members.Count);
        // The left button does nothing beyond returning.
        msgBoxCallback.leftBtnCb = () =>
        {
            return;
        };
        // The guild id is read when the button is pressed, not when the dialog is built, and only
        // this button sends the dismiss request.
        msgBoxCallback.rightBtnCb = () =>
        {
            int gid = guildProxy.UserInfoResult.gid;
            guildProxy.SendDismiss(gid);
        };
        UIView.ShowUI<MessageBoxViewWithTitle>(msgBoxCallback);
    }

    /// <summary>
    /// 更新成员申请界面
    /// </summary>
    void OnSetApplyFor()
    {
        // Application data is drawn only while the apply-for tab is selected. A missing
        // RequestList leaves the view untouched.
        if (m_guidTog == enGuildTog.AppleFor)
        {

            GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
            List<GuildRequestVo> requestList = guildProxy.RequestList;
            if (requestList == null)
            {
                return;
            }

            View.SetValue_ApplyForList(requestList);
        }
    }

    /// <summary>
    /// 更新成员列表
    /// </summary>
    private void SetMember()
    {
        // Member data is drawn only while the member tab is selected and a member list exists.
        if (m_guidTog == enGuildTog.Member)
        {
            GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;

            if (guildProxy.Members == null)
            {
                return;
            }

            View.SetValue_Member(guildProxy.Members);
        }
    }

    /// <summary>
    /// 更新货币
    /// </summary>
    private void UpdateCurrency()
    {
        UIUtil.UpdateTopCurrency(View);
    }

    /// <summary>
    /// 退出公会
    /// </summary>
    private void SendLevel()
    {
        // Only sends the leave request. Closing the UI and the tip follow when
        // view_guild_send_leave_res arrives.
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (guildProxy != null)
        {
            guildProxy.SendLeave();
        }
    }

    private void SendLevelRes()
    {
        // The UI is hidden before the tip is shown. The tip reads the guild name from proxy Info,
        // which it expects to still describe the guild just left.
        OnCloseUI();
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (guildProxy != null)
        {
            string text = string.Format("你已经离开{0}公会", guildProxy.Info.name);
            TipsNoticeView.getInstance.ShowTips(text);
        }
    }

    /// <summary>
    /// 修改公会宣言
    /// </summary>
    private void SendUpdateIntroduction(string introduction)
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (guildProxy != null)
        {
            guildProxy.SendUpdateIntroduction(introduction);
        }
        // The whole guild view is rebuilt right after sending, from proxy state as it stands at
        // that moment. The new text is applied separately by SendUpdateIntroductionRes.
        OnInitGuildView();
    }

    private void SendUpdateIntroductionRes(string introduction)
    {

        // The response body is the introduction string, used both in the tip and as the new view
        // text.
        string text = string.Format("公会宣言已经修改为：{0}", introduction);
        TipsNoticeView.getInstance.ShowTips(text);

        View.SetValue_Intraoducion(introduction);
    }

    private void SendHistory()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (guildProxy != null)
        {
            guildProxy.SendHistory();
        }
    }

    private void SendHistoryRes()
    {
        // Fresh history is drawn only while the History tab is selected. Otherwise it reaches the
        // view the next time that tab is opened.
        if (m_guidTog == enGuildTog.History)
        {
            GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
            if (guildProxy != null)
            {
                View.SetValue_History(guildProxy.History);
            }
        }
    }

    /// <summary>
    /// 兑换
    /// </summary>
    private void SendExchangeReward()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (guildProxy != null)
        {
            guildProxy.SendExchangeReward();
        }
    }

    private void SendExchangeRewardRes()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // Reads the updated personal and total contribution from UserInfoResult with no null
        // checks, then shows both.
        View.SetValue_Contribution(guildProxy.UserInfoResult.contribution, guildProxy.UserInfoResult.totalContribution);
    }
    /// <summary>
    /// 设置国家
    /// </summary>
    private void SendUpdateCountry(CountryResVo vo)
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (guildProxy != null)
        {
            guildProxy.SendUpdateCountry(vo);
        }
    }

    private void SendUpdateCountryRes(CountryResVo vo)
    {
        // Needs a non-null CountryResVo body. The as cast in HandleNotification yields null for
        // any other type, and reading img_name would then throw.
        Debug.Log("SendUpdateCountryRes image :" + vo.img_name);
        View.SetValue_UpdatecCounty(vo.img_name);
    }
    /// <summary>
    /// 升级
    /// </summary>
    private void SendUpgrade()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (guildProxy != null)
        {
            guildProxy.SendUpgrade();
        }
    }

    private void SendUpgradeRes(int level)
    {
        // Shows a fixed tip text.
        string text = "公會成就成功！";
        TipsNoticeView.getInstance.ShowTips(text);
    }

    private void OnSetApplyForTips(int num)
    {
        View.SetValue_CheckMemberTips(num);
    }

    private void ShowGuildList(List<GuildInfoProfile> guildList)
    {
        // The waiting indicator is hidden before the list is filled, which also ends the refresh
        // waiting state set in OnRefreashGuildList.
        View.HideWaiting();
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        View.SetGuiltList(guildList, configProxy.Cfg.Guild);
    }

    private void OnRecommend()
    {
        // The recommendation request uses whichever country the view currently has selected.
        string country = View.RecommandCountry;
        SendRecommandGuildList(country);
    }


    private void OnRefreashGuildList()
    {
        // Unlike OnRecommend, a refresh first puts the list into its waiting state.
        View.RecommandGuildListWaitingForRefresh();
        string country = View.RecommandCountry;

        SendRecommandGuildList(country);
    }

    private void SendRecommandGuildList(string country)
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        guildProxy.SendRecommend(country);
    }

    private void SelectRecommandCountry(CountryResVo vo)
    {
        // Only changes the view's selected country code. The next recommend or refresh sends it,
        // since both read View.RecommandCountry.
        View.SetValue_RecommandCountry(vo.code);
    }

    private void OnApplyForGuild(int guildId)
    {
        GuildProxy guildproxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        guildproxy.SendRequest(guildId);
    }

    /// <summary>
    /// 弹出兑换界面
    /// </summary>
    private void OnOpenExchangeContributionView()
    {
    }

    #region friend

    private void OnUpdateFriend()
    {
        // The friend cap comes from config and only the invitation count is passed on, so Friends
        // and Invitations must be loaded before this runs.
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        FriendProxy friendProxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;

        int maxCnt = configProxy.Cfg.friend.max;
        List<BriefUserInfoVo> mFriends = friendProxy.Friends;
        List<FriendInfoInvitation> mInvitations = friendProxy.Invitations;
        View.SetValue_UpdateFriend(mFriends, maxCnt, mInvitations.Count);
        //接口涉及重新拉取好友列表
        friendProxy.SendRecommend();
    }

    private void OnRequestAnswer(int requestId, bool bAssect)
    {
        // The accept flag is mapped to the request state strings "accept" or "reject", sent with
        // the user's guild id.
        string state = bAssect ? "accept" : "reject";
        GuildProxy guildproxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        int gid = guildproxy.UserInfoResult.gid;
        guildproxy.SendAnswerRequest(gid, requestId, state);
    }

    private void OnSelectDeleteFriends(KeyValuePair<bool, int> kvp)
    {
        // Key true selects and false deselects, and Value is the numeric uid. Example: select 7,
        // select 9, deselect 7 leaves ["9"], so the delete button stays enabled.
        if (kvp.Key)
        {
            Debug.Log("Add " + kvp.Value);
            m_deleteFriendUids.Add(kvp.Value.ToString());
        }
        else
        {
            Debug.Log("Remove " + kvp.Value);
            m_deleteFriendUids.Remove(kvp.Value.ToString());
        }
        View.SetDeleteBtnState(m_deleteFriendUids.Count > 0 ? true : false);
    }

    private void OnFriendDelete()
    {
        FriendProxy friendProxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        // The whole selection goes out in one request. Each uid is then parsed back to int and
        // removed from local data, which works because every entry came from int.ToString.
        friendProxy.SendDel(m_deleteFriendUids);

        for (int i = 0; i < m_deleteFriendUids.Count; i++)
        {
            int uid = int.Parse(m_deleteFriendUids[i]);
            friendProxy.DelFriends(uid);
        }

        // Clearing the selection makes the count 0, so the next line disables the delete button.
        m_deleteFriendUids.Clear();
        View.SetDeleteBtnState(m_deleteFriendUids.Count > 0 ? true : false);
    }

    private void OnDeleteFriendRes()
    {
        // After the tip, OnUpdateFriend redraws the friend list and asks for recommendations
        // again.
        string text = "删除好友成功！";
        TipsNoticeView.getInstance.ShowTips(text);

        OnUpdateFriend();
    }

    #endregion

    /// <summary>
    /// 关闭UI
    /// </summary>
    private void OnCloseUI()
    {
        View.Hide();
    }

    #endregion
}
