/*
 * Drives the hall screen's HallView in response to PureMVC notifications. HandleNotification
 * dispatches each subscribed name to a private handler, which reads state from proxies fetched
 * through AppFacade and pushes values into the view, or sends requests and opens other UIs. Chat
 * and announcement text share one queue, m_rollMessage, which is played one item at a time through
 * View.RollMessage; m_talkMsgRunning stops rolls from overlapping. Opening and closing of other
 * UIs is tracked in m_openUISet, which decides when the fixed-root camera blur is on and when the
 * top bar is hidden. Server push notifications arrive as NotificationRes and fan out to mail,
 * task, guild, friend and user-info handlers.
 */
using System.Collections.Generic;
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class HallMediator : Mediator 
{
	public new const string NAME = "HallMediator";
	public HallMediator(HallView view) : base(NAME, view) 
	{
    }

	/// <summary>
	/// Casts the view component passed to the constructor; the cast holds because the constructor
	/// only accepts a HallView.
	/// </summary>
	HallView View { get { return (HallView)this.ViewComponent; } }

    //--Mediator--------------------------------------------------

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// A name added here without a matching case in HandleNotification is delivered but ignored,
    /// and a case without an entry here is never reached.
    /// </summary>
    public override IList<string> ListNotificationInterests()
	{
		IList<string> lst = new List<string>();
		lst.Add("ui_VIEW_HALL_SEND_SYS_MSG");
        lst.Add("ui_VIEW_HALL_UPDATE_INFO");
		lst.Add("hall_view_update_sys_num");
		lst.Add("ui_view_ads");
        lst.Add("ui_view_task_tips_num");
		lst.Add("ui_hall_active");
		lst.Add("ui_view_boon_tips_num");
		lst.Add("ui_view_goto_game");
        lst.Add("ui_view_quick_play");
		lst.Add("view_open");
		lst.Add("view_close");
		lst.Add("ui_view_chat_message");
		lst.Add("notification_s");
		lst.Add("VIEW_HALL_ANNOUNCEMEN");
		lst.Add("ui_view_reset_time");
		lst.Add("view_hall_offer_num");
		lst.Add("socket_connect_disconnect");
		lst.Add("ui_view_hall_check_game_again");
		return lst;
	}
    
    /// <summary>
    /// Bodies for view_open and view_close are cast directly to string, and view_hall_offer_num is
    /// unboxed to int, so senders must pass exactly those types. The other bodies use as-casts and
    /// arrive as null on a type mismatch. ui_view_boon_tips_num also calls ShowNotiMsg, which
    /// starts rolling queued messages only if none is playing.
    /// </summary>
    public override void HandleNotification(INotification noti)
	{
		switch (noti.Name)
		{
			case "ui_VIEW_HALL_SEND_SYS_MSG":
                SendSysMsg();
				break;
            case "ui_VIEW_HALL_UPDATE_INFO":
                SetUserInfo();
                break;
            case "hall_view_update_sys_num":
                UpdateSysNum();
                break;
            case "ui_view_ads":
                SetAds();
                break;
            case "ui_view_task_tips_num":
                SetTaskTipsNum();
                break;
			case "ui_hall_active":
				ShowSignInView();
				break;
			case "ui_view_boon_tips_num":
                SetBoonTipsNum();
                ShowNotiMsg();
                break;
            case "ui_view_goto_game":
                GotoGame();
                break;
            case "ui_view_quick_play":
                OnClickQuickPlay();
                break;
            case "view_open":
                OnOtherViewOpen((string)noti.Body);
                break;
            case "view_close":
                OnOtherViewClose((string)noti.Body);
                break;
			case "ui_view_chat_message":
				PushNotiMsg(noti.Body as NotiMsgVo);
                break;
            case "notification_s":
                OnNotification(noti.Body as NotificationRes);
                break;
            case "VIEW_HALL_ANNOUNCEMEN":
                OnAnnouncement(noti.Body as AnnouncementMessage);
                break;
            case "ui_view_reset_time":
                OnResetTipsTime();
                break;
			case "view_hall_offer_num":
				OnGetOfferCount((int)noti.Body);
				break;
			case "socket_connect_disconnect":
				OnConnectBreak();
				break;
			case "ui_view_hall_check_game_again":
				CheckGameAgain();
				break;
        }
    }

    /// <summary>
    /// Stops entirely if the user or config proxy is missing. After that, profile fields are set
    /// only when UserInfo is loaded, and the mail and bag badges are each set on their own when
    /// their proxy exists. The level progress value comes from ConfigProxy.GetLeveExpRatio, given
    /// the level and exp.
    /// </summary>
    void SetUserInfo()
    {
        var pxyUser = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        var pxyConfig = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (pxyUser == null || pxyConfig == null)
        {
            return;
        }
        UserResResult resConfig = pxyUser.UserInfo;
        if (resConfig != null)
        {
            this.View.SetTopCurrency(resConfig.gem, resConfig.coin);
            this.View.SetVaue_Name(resConfig.name);
            this.View.SetValue_Exp(pxyConfig.GetLeveExpRatio(resConfig.level, resConfig.exp));
            this.View.SetValue_Title(resConfig.title);
            this.View.SetValue_Avatar(resConfig.avatar);
            this.View.SetValue_Level(resConfig.level);
            this.View.SetValue_Vip(resConfig.vip);
        }
        var pxyMail = AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy;
        if (pxyMail != null)
        {
            this.View.SetValue_MailNun(pxyMail.getUnOpenMail().Count);
        }
        var pxyItem = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
        if (pxyItem != null)
        {
            this.View.SetValue_Bag(pxyItem.GetOpenableBoxNum());
        }

        // Requested on every refresh, whether or not user info was present.
        SdkManager.GetOfferCount();
    }

	bool m_talkMsgRunning; //聊天消息播放中
	/// <summary>
	/// Pending roll messages; index 0 is the one shown next or currently shown.
	/// </summary>
	List<NotiMsgVo> m_rollMessage = new List<NotiMsgVo>();

	/// <summary>
	/// Queues the message and starts playback only when nothing is rolling; otherwise the running
	/// roll's completion callback picks it up.
	/// </summary>
	void PushNotiMsg(NotiMsgVo msg)
	{
		m_rollMessage.Add(msg);
		if (!m_talkMsgRunning)
		{
			ShowNotiMsg();
		}
	}

	void ShowNotiMsg() //滚动播放聊天信息
	{
		// Trace with one queued message: it is shown but not removed, so when the roll ends the
		// callback sees Count 1 and rolls it again. It keeps repeating until a push makes Count 2.
		// At that point the old head is shown once more and removed, and then the new one follows.
		if (m_rollMessage.Count > 0 && !m_talkMsgRunning)
		{
			m_talkMsgRunning = true;
			NotiMsgVo msg = m_rollMessage[0];
			if (m_rollMessage.Count > 1) //重要的消息会保存 这里避免取出来的时候 又保存进去 导致循环显示同一条消息
			{
				m_rollMessage.RemoveAt(0);
			}
			// RollMessage must invoke this callback when the roll ends, because the running flag
			// is cleared only here; without it no later message is shown.
			View.RollMessage(msg, () =>
			{
				m_talkMsgRunning = false;
				if (m_rollMessage.Count > 0)
				{
					ShowNotiMsg();
				}
			});
		}
	}

    /// <summary>
    /// Refreshes only the mail badge, from the count of unopened mail in MailProxy.
    /// </summary>
    private void UpdateSysNum()
    {
        var pxyMail = AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy;
        this.View.SetValue_MailNun(pxyMail.getUnOpenMail().Count);
    }

    /// <summary>
    /// Fires the hall's start-up requests in order: purchases, rank list, login and online boon
    /// info, chat server connection, SDK product details from the configured product list,
    /// bankruptcy check and important user info, then store info. Each proxy is used without a null
    /// check, so every one must be registered before this notification is sent.
    /// </summary>
    private void SendSysMsg()
    {
		var pxyStore = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
		pxyStore.SendPurchaseGet();
		var pxyRank = AppFacade.Instance.RetrieveProxy(RankProxy.NAME) as RankProxy;
		pxyRank.SendRankList();
        var pxyBoon = AppFacade.Instance.RetrieveProxy(BoonProxy.NAME) as BoonProxy;
		pxyBoon.SendLoginInfo();
        pxyBoon.SendOnlineInfo();
        var pxyChat = AppFacade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
		pxyChat.ConnectChatServer();

		var pxyConfig = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
		SdkManager.GetItemsDetail(pxyConfig.Cfg.Product.list);

        var pxyUser = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;

        pxyUser.CheckBankrupt();
        pxyUser.SendMeImportantInfo();

		pxyStore.SendStoreInfo(false);
	}

    /// <summary>
    /// Rebuilds the advertisement items from ActivityProxy's current activity list.
    /// </summary>
    void SetAds()
    {
        var pxyActivity = AppFacade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;
        List<DailyActivityVo> adsLst = pxyActivity.GetActivityList();
        View.CreateAdsItem(adsLst);
    }

    /// <summary>
    /// The task badge shows the sum of three counts: openable task boxes, rewardable tasks and
    /// rewardable achievements. For example, 1 box, 2 tasks and 0 achievements give 3.
    /// </summary>
    private void SetTaskTipsNum()
    {
        int taskNum = 0;
        var pxyTask = AppFacade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        taskNum += pxyTask.BoxOpenableNum();
		taskNum += pxyTask.TaskRewardableNum();
		var pxyAchieve = AppFacade.Instance.RetrieveProxy(AchievementProxy.NAME) as AchievementProxy;
		taskNum += pxyAchieve.AchievementRewardableNum();
		this.View.SetValue_Task(taskNum);
    }
    private void SetBoonTipsNum()
    {
        var pxyBoon = AppFacade.Instance.RetrieveProxy(BoonProxy.NAME) as BoonProxy;
        bool rewardable = pxyBoon.IsRewardable();
        this.View.SetValue_Boon(rewardable);
    }
    
    /// <summary>
    /// Opens the sign-in view only when SignInProxy is registered and its Info reports signed as
    /// false.
    /// </summary>
    private void ShowSignInView()
	{
		var pxyActive = AppFacade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
		if(pxyActive != null && pxyActive.Info.signed == false)
		{
			UIView.ShowUI<SignInView>();
		}
	}
    /// <summary>
    /// Sends command_close_hall first, then replaces the scene with B2Game.
    /// </summary>
    private void GotoGame()
    {
        AppFacade.Instance.SendNotification("command_close_hall");
        SceneUtil.ReplaceScene("B2Game");
    }
    /// <summary>
    /// Picks the first zone, in the order peak, master, free, whose coin range holds the player's
    /// coin. A zone with no config is logged and skipped. A max_coin of zero or less means no upper
    /// limit, so with 500 coin, a min_coin of 0 and a max_coin of 0, the free zone matches. If the
    /// lobby is connected, MatchingView opens at once. Otherwise a WaitingView opens MatchingView
    /// after user_login_respond, and the lobby login is started.
    /// </summary>
    private void OnClickQuickPlay()
    {
		var pxyConfig = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
		GameCfgVo gameCfg = pxyConfig.Cfg.Game;
        var pxyUser = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		int mycoin = pxyUser.UserInfo.coin;

		enZoneId[] checkList = new enZoneId[]{ enZoneId.enPeak, enZoneId.enMaster, enZoneId.enFree};
		for (int i = 0; i < checkList.Length; i++)
		{
			enZoneId zone = checkList[i];
			ZoneCfgVo zoneCfg = gameCfg.GetZone((int)zone);
			if (zoneCfg == null)
			{
				Debug.LogFormat("Select Zone Error, lost zone cfg = {0}", zone);
				continue;
			}
			if (mycoin >= zoneCfg.min_coin)
			{
				if (zoneCfg.max_coin <= 0 || (zoneCfg.max_coin > 0 && mycoin <= zoneCfg.max_coin))
				{
					if (NetHelper.Instance.IsConnected(enServerType.Lobby))
					{
						UIView.ShowUI<MatchingView>(zone);
					}
					else
					{
						UIView.ShowUI<WaitingView>(new WaitingContent()
						{
							Desc = "正在連接伺服器...",
							ListenList = { "user_login_respond" },
							CallBack = () => { UIView.ShowUI<MatchingView>(zone); }
						});
						var pxyLobby = AppFacade.Instance.RetrieveProxy(LobbyProxy.NAME) as LobbyProxy;
						pxyLobby.TryLoginLobbyServer();
					}
					break;
				}
			}

			// Reached only when the loop gets to the last zone without breaking, so the error tip
			// quotes that last zone's min_coin.
			if (i == checkList.Length - 1)
			{
				string des = string.Format(StringUtil.GetI18nText("txt_matching_quick_error"), zoneCfg.min_coin);
				TipsNoticeView.getInstance.ShowTips(des);
			}
		}
    }

    //其他界面打开
    HashSet<string> m_openUISet = new HashSet<string>();
    /// <summary>
    /// The hall view itself and the pop-notice UI are ignored, so neither blurs the background nor
    /// counts as an open UI. Because m_openUISet is a set, opening the same path twice records it
    /// once, and a single close clears it.
    /// </summary>
    void OnOtherViewOpen(string uiPath)
    {
		if (uiPath == View.uiPath)
			return;
		if (uiPath == PathUtil.GetHallUIPath("UIPopNotice")) // 公告
			return;
		
        m_openUISet.Add(uiPath);
        //弹窗显示 其他界面模糊
        Blur(true);

        CheckHideTop();
    }

	/// <summary>
	/// Hall UI names whose presence while open hides the top bar. Each is turned into a path with
	/// PathUtil.GetHallUIPath before comparing.
	/// </summary>
	string[] NeedHideTop = new string[] { "UIStore", "UITask", "UIBag", "UISticker", "UISocial", "UIActivity" };

	/// <summary>
	/// Hides the top bar if any open path matches an entry of NeedHideTop and shows it otherwise;
	/// it runs after every tracked open and close.
	/// </summary>
	void CheckHideTop()
	{
		foreach (var v in m_openUISet)
		{
			for (int i = 0; i < NeedHideTop.Length; i++)
			{
				if (v == PathUtil.GetHallUIPath(NeedHideTop[i]))
				{
					View.HideTop(true);
					return;
				}
			}
		}
		View.HideTop(false);
	}

    /// <summary>
    /// Ignores the same two paths as OnOtherViewOpen. The blur is turned off only when the last
    /// tracked UI closes.
    /// </summary>
    void OnOtherViewClose(string uiPath)
    {
        if (uiPath == View.uiPath) //大厅界面
			return;
		if (uiPath == PathUtil.GetHallUIPath("UIPopNotice")) // 公告
			return;
		m_openUISet.Remove(uiPath);
        if (m_openUISet.Count == 0)
        {
            //关闭背景模糊
            Blur(false);
        }
		CheckHideTop();
	}

    /// <summary>
    /// Toggles a Blur image effect on the UICamera under the fixed UI root. The component is
    /// created lazily, and only when turning the blur on, with one iteration, zero spread and the
    /// BlurBox shader. If there is no camera, the call logs and does nothing.
    /// </summary>
    void Blur(bool active)
    {
        Transform fixedTF = UIRoot.Instance.fixedRoot;
        var camera = GoHelper.Get<Camera>(fixedTF, "UICamera");
        if (camera == null)
        {
            Debug.Log("Blur Effect Error, lose fixed root camera");
            return;
        }
        var blur = camera.GetComponent<UnityStandardAssets.ImageEffects.Blur>();
        if (blur == null)
        {
            if (active == false)
            {
                return;
            }
            blur = camera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Blur>();
            blur.iterations = 1;
            blur.blurSpread = 0.0f;
            blur.blurShader = Shader.Find("SampleShaders/ImageEffect/Unlit/BlurBox");
        }
        if (blur.enabled != active)
        {
            blur.enabled = active;
        }
    }

    /// <summary>
    /// Builds a system message with an empty name, using the English text when that is the set
    /// language and the zh_TW text otherwise. The same instance is queued three times, so it rolls
    /// three times in a row, and as the last queued item it keeps repeating as ShowNotiMsg traces.
    /// </summary>
    void OnAnnouncement(AnnouncementMessage msg)
    {
        var announce = new NotiMsgVo();
        announce.type = NotiMsgType.Sys;
        if (SettingUtil.GetLangulage() == enLangulage.English)
        {
            announce.message = msg.en_US;
			announce.name = string.Empty;
        }
        else
        {
            announce.message = msg.zh_TW;
			announce.name = string.Empty;
        }
		for (int i = 0; i < 3; i++)
		{
			PushNotiMsg(announce);
		}
        
    }

    /// <summary>
    /// Handles mail, mission and achievement names here, then passes every notification on to the
    /// guild, friend and user-info handlers, each of which acts only on its own names. Mission and
    /// achievement completion set the task badge to 1 directly instead of recounting.
    /// </summary>
    void OnNotification(NotificationRes msg)
    {
        switch (msg.name)
        {
            case NotiType.MAIL_NEW:
                var pxyMail = AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy;
                pxyMail.SendGetMailList();
                Debug.Log("你有新的邮件~~~~");
                break;
            case NotiType.MISSION_COMPLETE:
                this.View.SetValue_Task(1);
                break;
            case NotiType.ACHIEVEMENT_COMPLETE:
                this.View.SetValue_Task(1);
                break;
        }
        NotiGuild(msg);
        NotiFriend(msg);
        NotiUserInfo(msg);
    }

    /// <summary>
    /// Guild notifications refresh the relevant guild data and, except kick and dismiss, the social
    /// badge. Accept, kick and dismiss also send view_guild_close_guild_ui, and kick and dismiss
    /// clear the cached guild info and show a message box.
    /// </summary>
    void NotiGuild(NotificationRes msg)
    {
        var pxyGuild = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        switch (msg.name)
        {
            case NotiType.GUILD_MEMBER_REQUEST:
                pxyGuild.SendListRequests();
                this.View.SetValue_Social();
                break;
            case NotiType.GUILD_CHANGE_ROLE:
                pxyGuild.SendMembers();
                pxyGuild.SendHistory();
                this.View.SetValue_Social();
                break;
            case NotiType.GUILD_ACCEPT:
                pxyGuild.SendUserInfo();
                AppFacade.Instance.SendNotification("view_guild_close_guild_ui");
                this.View.SetValue_Social();
                break;
            case NotiType.GUILD_KICK:
                pxyGuild.ClearInfo();
                AppFacade.Instance.SendNotification("view_guild_close_guild_ui");
                UIHelper.ShowMsgBoxWithMiddleBtn("你被踢出工會了。");
                break;
            case NotiType.GUILD_DISMISS:
                pxyGuild.ClearInfo();
                AppFacade.Instance.SendNotification("view_guild_close_guild_ui");
                UIHelper.ShowMsgBoxWithMiddleBtn("你所在的工會解散了。");
                break;
        }
    }

    /// <summary>
    /// A friend request only refreshes the social badge; a new friend also requests updated friend
    /// info.
    /// </summary>
    void NotiFriend(NotificationRes msg)
    {
        var pxyFriend = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        switch (msg.name)
        {
            case NotiType.FRIEND_REQUEST:
                this.View.SetValue_Social();
                break;
            case NotiType.FRIEND_NEW:
                pxyFriend.SendInfo();
                this.View.SetValue_Social();
                break;
        }
    }

    /// <summary>
    /// VIP_GIFT opens the gift view with the new vip level and re-requests user data. TITLE_UPDATE
    /// sends the title to the server and shows it at once. MONTH_CARD_ACTIVATED stores the end time
    /// in the cached user info and sends ui_VIEW_HALL_UPDATE_INFO, which this mediator handles by
    /// refreshing the top panel through SetUserInfo.
    /// </summary>
    void NotiUserInfo(NotificationRes msg)
    {
        var pxyUser = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        switch (msg.name)
        {
            case NotiType.VIP_GIFT:
                int vip = msg.data.vip;
                UIView.ShowUI<VipGiftView>(vip);
                pxyUser.SendUserGet();
                break;
            case NotiType.TITLE_UPDATE:
				pxyUser.SendUserUpdateTitle(msg.data.title);
                this.View.SetValue_Title(msg.data.title);
                break;
            case NotiType.MONTH_CARD_ACTIVATED:
                pxyUser.UserInfo.monthCardEndDateline = msg.data.endDateline;
                AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
                break;
        }
    }

    private void OnResetTipsTime()
    {
    }

	/// <summary>
	/// Shows a disconnect message box whose button restarts the game through GameMgr.
	/// </summary>
	private void OnConnectBreak()
	{
		UIHelper.ShowMsgBoxWithMiddleBtn("網絡異常,連接已斷開", () =>
		{
			MgrHelper.GameMgr.RestartGame();
		});
	}

	/// <summary>
	/// Pushes the received offer count straight to the view.
	/// </summary>
	public void OnGetOfferCount(int num)
	{
		View.SetValue_Offer(num);
	}

	/// <summary>
	/// When GameMgr flags a replay, quick play is scheduled one second later through a DOTween
	/// sequence. The flag is cleared at once either way, so each time it is set, at most one replay
	/// fires.
	/// </summary>
	void CheckGameAgain()
	{
		if (MgrHelper.GameMgr.IsGameAgain)
		{
			var seq = DOTween.Sequence();
			seq.PrependInterval(1).OnComplete(() =>
			{
				OnClickQuickPlay();
			});
		}
        MgrHelper.GameMgr.IsGameAgain = false;
	}
}
