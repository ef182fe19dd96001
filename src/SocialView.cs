/*
 * Drives a Unity social panel with guild and friend tabs, and passes user actions to a shared
 * facade as named notifications. The constructor registers the open and close commands. Awake then
 * sends the open notification with the view as its body, and SocialViewCommand wraps the view in a
 * new SocialMediator. Awake resolves the child widgets by name, and InitView attaches the click
 * and toggle listeners. Outside callers fill the view through the public SetValue_* methods, which
 * clear a container and rebuild its rows. The member, history and apply-for lists all share one
 * container, so each call replaces whatever the previous one showed.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SocialView : UIView
{
	private Toggle m_guildTog;
	private Toggle m_friendTog;

	/// <summary>
	/// Set before the recommend request is sent, so code handling "view_guild_send_recommend_req"
	/// already sees the new country.
	/// </summary>
	public string RecommandCountry = string.Empty;

	private GameObject m_Friend;

	#region 公会未加入

	private Image m_recommandCountry;
	private GameObject m_gulidUnJoinGo;
	private GameObject m_gulidJoinGo;
	/// <summary>
	/// Returned by GetScrollDynamicContent; nothing in this class assigns it.
	/// </summary>
	private ScrollDynamicContent m_scrollDynamicContent;
	/// <summary>
	/// Loading indicator in the unjoined panel. SetValue_InitNoneGuild and
	/// RecommandGuildListWaitingForRefresh show it, and HideWaiting hides it.
	/// </summary>
	private Transform m_waiting;
	private Button m_gulidCreate;
	private Button m_serachGuild;
	private Button m_freashGuild;
	/// <summary>
	/// m_listWaiting and m_listContent are always set to opposite states by ShowGuildJoinedWaiting.
	/// </summary>
	private Transform m_listWaiting;
	private Transform m_listContent;
	/// <summary>
	/// Shared parent for member, history and apply-for rows. Each of those setters clears it first,
	/// so only the most recent list remains.
	/// </summary>
	private Transform m_memberList;
	private Transform m_historyList;
	private Transform m_applyForList;
	private Transform m_joined;

	private Image m_gulidFlag;
	private Text m_name;
	private Text m_level;
	private Text m_coinValue;
	private Image m_coinBar;
	private Text m_leaderName;
	private Text m_memberCount;
	private Text m_upkeep;
	private Text m_introduction;
	private Text m_myContribute;
	private Text m_myAllContribute;

	private Button m_exitBtn;
	private Button m_checkMnember;
	private Button m_memberBtn;
	private Button m_contributeBtn;
	private Button m_declarationBtn;
	private Button m_changeFlagBtn;
	private Button m_upgradeBtn;

	#endregion

	#region 可加入公会
	/// <summary>
	/// Parent of the joinable-guild rows. It is separate from m_memberList and is rebuilt only by
	/// SetGuiltList.
	/// </summary>
	private Transform m_GuildList;
	private Text m_guildRank;
	private Toggle m_togHistory;
	private Toggle m_togMember;
	private Toggle m_togAppleFor;
	#endregion

	private Transform m_friendList;
	private Button m_friendInvite;
	private Button m_friendDel;
	private Button m_friendReq;
	private Text m_friendReqCount;
	private Text m_frienCount;
	public SocialView()
		: base(UIType.Normal, UIMode.HideOther, UICollider.Normal)
	{
		// Registering here means "command_social" already has a handler when Awake sends it on the
		// view's first activation.
		uiPath = PathUtil.GetHallUIPath("UISocial");

		AppFacade.Instance.RegisterCommand("command_social", typeof(SocialViewCommand));
		AppFacade.Instance.RegisterCommand("command_close_social", typeof(SocialViewCloseCommand));
	}

	/// <summary>
	/// Empties the shared member/history/apply-for container. The joinable-guild list under
	/// m_GuildList is not touched.
	/// </summary>
	public void ClearGuildList()
	{
		GoHelper.ClearChild(m_memberList);
	}
	/// <summary>
	/// 初始化公会Tog
	/// </summary>
	public void InitGuildTog(enGuildTog tog)
	{
		// Exactly one tab ends up on, and any value other than Member or History selects the
		// apply-for tab. Setting isOn raises the listeners added in Awake whenever the value
		// actually changes, so this also sends the matching VIEW_GUILD_INIT_* notifications.
		if (tog == enGuildTog.Member)
		{
			m_togHistory.isOn = false;
			m_togMember.isOn = true;
			m_togAppleFor.isOn = false;
		}
		else if (tog == enGuildTog.History)
		{
			m_togHistory.isOn = true;
			m_togMember.isOn = false;
			m_togAppleFor.isOn = false;
		}
		else
		{
			m_togHistory.isOn = false;
			m_togMember.isOn = false;
			m_togAppleFor.isOn = true;
		}
	}
	/// <summary>
	/// 设置好友删除按钮的状态
	/// </summary>
	/// <param name="select"></param>
	public void SetDeleteBtnState(bool select)
	{
		// InitView disables this button at start, and this method is the only other place its
		// state changes.
		m_friendDel.interactable = select;
	}
	#region  公会视图显示

	/// <summary>
	/// Only one of the joined and unjoined panels is active after this call. The unjoined path also
	/// shows the recommended-list spinner, which stays up until HideWaiting runs.
	/// </summary>
	public void SetValue_InitView(bool inGuild)
	{
		if (inGuild)
		{
			SetValue_InitGuild();
		}
		else
		{
			SetValue_InitNoneGuild();
		}
	}
	private void SetValue_InitGuild()
	{
		m_gulidUnJoinGo.SetActive(false);
		m_gulidJoinGo.SetActive(true);
	}

	private void SetValue_InitNoneGuild()
	{
		m_gulidUnJoinGo.SetActive(true);
		m_gulidJoinGo.SetActive(false);
		if (m_waiting != null)
		{
			m_waiting.gameObject.SetActive(true);
		}
	}

	#endregion

	#region 公会列表

	public void RecommandGuildListWaitingForRefresh()
	{
		if (m_waiting != null)
		{
			m_waiting.gameObject.SetActive(true);
		}
	}

	public void SetValue_RecommandCountry(string country)
	{
		RecommandCountry = country;

		// The request goes out and the spinner appears even when the flag image is missing,
		// because the null check on m_recommandCountry comes after both.
		AppFacade.Instance.SendNotification("view_guild_send_recommend_req");
		RecommandGuildListWaitingForRefresh();

		if (m_recommandCountry == null)
		{
			return;
		}
		string icon = Singleton<NativeCache>.Instance.GetCountryImage(country);
		m_recommandCountry.sprite = PathUtil.GetFlag(icon);
	}

	public void HideWaiting()
	{
		if (m_waiting != null)
		{
			m_waiting.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each call rebuilds the list from scratch. Every profile gets a new item_guild instance, and
	/// localScale is reset because reparenting keeps world scale and can leave the row scaled
	/// oddly.
	/// </summary>
	public void SetGuiltList(List<GuildInfoProfile> guildList, GuildBaseCfgVo cfg)
	{
		GoHelper.ClearChild(m_GuildList);
		foreach (var vo in guildList)
		{

			var item = PathUtil.GetHallItem("item_guild");
			item.transform.SetParent(m_GuildList);
			item.transform.localScale = Vector3.one;

			var view = item.GetComponent<GuildJoinItemView>();
			// Reuses the component if the prefab already carries it and adds one otherwise, so
			// rows work either way.
			if (view == null)
			{
				view = item.gameObject.AddComponent<GuildJoinItemView>();
			}
			GuildLevelCfgVo levelvo = cfg.GetLevelVo(vo.level);
			view.GuildId = vo.gid;
			view.Country = vo.country;
			view.GuildName = vo.name;
			view.GuildLevel = vo.level;
			view.Rank = vo.rank;
			view.CurRoleNum = vo.population;
			// A level missing from the config gives a capacity of 0. For example, population 12 at
			// an unknown level sets CurRoleNum 12 and MaxRoleNum 0.
			view.MaxRoleNum = levelvo == null ? 0 : levelvo.max_member;
			view.LeaderName = vo.leaderProfile.name;
			view.LeaderRoleId = vo.leaderUid;
			view.InitView();
		}
	}

	#endregion

	#region 公会管理视图
	public void SetValue_Member(List<GuildMemberVo> memberList)
	{
		GoHelper.ClearChild(m_memberList);
		// Switches the joined panel from its spinner to the list before the rows are added.
		ShowGuildJoinedWaiting(false);
		foreach (GuildMemberVo vo in memberList)
		{
			var item = PathUtil.GetHallItem("item_guild_mgr");
			
			
			item.transform.SetParent(m_memberList);
			item.transform.localScale = Vector3.one;
			GuildProxy proxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
			var view = item.GetComponent<GuildMemberItemView>();
			if (view == null)
			{
				view = GoHelper.Add<GuildMemberItemView>(item);
			}
			view.Uid = vo.uid;
			view.Name = vo.profile.name;
			view.Country = vo.profile.country;
			view.AvatarId = vo.profile.avatar;
			view.Level = vo.profile.level;
			view.Position = vo.role;
			view.Contribution_Coin = vo.totalContribution;
			view.LastDateline = vo.profile.lastDateline;
			// MyPosition is the viewer's own role from GuildProxy, the same on every row. Rows can
			// use it to compare the viewer's rank with each member's.
			view.MyPosition = proxy.UserInfoResult.role;
			view.InitView();
		}
	}

	#endregion

	#region 公会历史
	public void SetValue_History(List<GuildHistoryVo> historys)
	{
		// Uses the same container as the member and apply-for lists. Unlike those setters, it
		// leaves the spinner/content switch unchanged.
		GoHelper.ClearChild(m_memberList);
		foreach (GuildHistoryVo vo in historys)
		{
			var item = PathUtil.GetHallItem("item_guild_log");
			
			item.transform.SetParent(m_memberList);
			item.transform.localScale = Vector3.one;
			var view = item.GetComponent<GuildHistoryItem>();
			if (view == null)
			{
				view = item.gameObject.AddComponent<GuildHistoryItem>();
			}
			view.History = vo;
			view.SetData();
		}
	}

	#endregion

	#region 申请列表
	public void SetValue_ApplyForList(List<GuildRequestVo> requestList)
	{
		GoHelper.ClearChild(m_memberList);
		// Hides the spinner so the apply-for rows are visible once built.
		ShowGuildJoinedWaiting(false);
		foreach (GuildRequestVo vo in requestList)
		{
			var item = PathUtil.GetHallItem("item_guild_apply_for");
			item.transform.SetParent(m_memberList);
			item.transform.localScale = Vector3.one;
			var view = item.GetComponent<GuildApplyForItemView>();
			if (view == null)
			{
				view = GoHelper.Add<GuildApplyForItemView>(item);
			}
			view.RequestId = vo.id;
			view.Uid = vo.uid;
			view.Name = vo.profile.name;
			view.Country = vo.profile.country;
			view.AvatarId = vo.profile.avatar;
			view.Level = vo.profile.level;
			view.LastRequestLine = vo.requestDateline;
			view.InitView();
		}
	}

	#endregion

	#region 公会面板视图的信息更新

	public void SetValue_Info(GuildInfoProfile info, GuildBaseCfgVo cfg)
	{
		// Returns without changing anything when either argument is null. Otherwise each widget is
		// written only if Awake found it.
		if (info == null || cfg == null)
		{
			return;
		}
		// The country code is converted to a flag name before the sprite lookup in
		// SetValue_UpdatecCounty.
		SetValue_UpdatecCounty(StringUtil.GetFlagName(info.country));
		if (m_name != null)
		{
			m_name.text = info.name;
		}
		if (m_level != null)
		{
			m_level.text = string.Format("LV.{0}", info.level);
		}
		if (m_coinValue != null)
		{
			string com = string.Format("{0}/{1}", info.guildCoin, cfg.GetLevelVo(info.level).upgrade_gc);
			m_coinValue.text = com;
		}
		if (m_coinBar != null)
		{
			// The float cast makes this a fractional division. For example, 300 coins against an
			// upgrade_gc of 1200 fills a quarter of the bar (0.25).
			float val = (float)info.guildCoin / cfg.GetLevelVo(info.level).upgrade_gc;
			m_coinBar.fillAmount = val;
		}
		if (m_upgradeBtn != null)
		{
			// Upgrade becomes clickable once coins reach the threshold. With upgrade_gc 1200, a
			// value of 1200 enables it and 1199 does not.
			bool v = info.guildCoin >= cfg.GetLevelVo(info.level).upgrade_gc ? true : false;
			m_upgradeBtn.interactable = v;
		}
		if (m_leaderName != null)
		{
			m_leaderName.text = info.leaderProfile.name;
		}
		if (m_memberCount != null)
		{
			// Shows population over the level's member cap. For example, 18 members at a level
			// capped at 30 reads "18/30".
			string member = string.Format("{0}/{1}", info.population, cfg.GetLevelVo(info.level).max_member);
			m_memberCount.text = member;
		}
		if (m_upkeep != null)
		{
			m_upkeep.text = cfg.GetLevelVo(info.level).maintenance_gc.ToString();
		}
		if (m_guildRank != null)
		{
			m_guildRank.text = info.rank.ToString();
		}
		SetValue_Intraoducion(info.introduction);
	}

	public void SetValue_Intraoducion(string introduction)
	{
		if (m_introduction != null)
		{
			m_introduction.text = introduction;
		}
	}

	public void SetValue_Contribution(int contribution, int total)
	{

		// Both texts sit under right_contribution, which Awake hides. These values are written
		// even while that block is not visible.
		if (m_myContribute != null)
		{
			string s = string.Format("<color=#64f217>{0}</color>", contribution);
			m_myContribute.text = s;
		}
		if (m_myAllContribute != null)
		{
			string all = string.Format("<color=#64f217>{0}</color>", total);
			m_myAllContribute.text = all;
		}
	}

	#endregion

	#region 好友面板的信息更新
	public void SetValue_UpdateFriend(List<BriefUserInfoVo> friends, int max, int req)
	{
		Debug.Log("SetValue_UpdateFriend friends" + friends.Count);
		// The friend rows are rebuilt from scratch, in the order of the list passed in.
		GoHelper.ClearChild(m_friendList);
		foreach (BriefUserInfoVo vo in friends)
		{
			CreateItem_Friend(vo);
		}
		if (m_frienCount != null)
		{
			// Shows the friend count against the limit passed in. For example, 7 friends with max
			// 50 reads "7/50".
			m_frienCount.text = string.Format("{0}/{1}", friends.Count, max);
		}
		if (m_friendReqCount != null)
		{
			// The pending-request count appears in red only when req is positive. Zero or a
			// negative value shows the plain label.
			if (req > 0)
			{
				m_friendReqCount.text = string.Format("申请记录(<color=#FF0000>{0}</color>)", req);
			}
			else
			{
				m_friendReqCount.text = "申請記錄";
			}
		}

	}
	#endregion

	public void SetValue_UpdatecCounty(string icon)
	{
		if (m_gulidFlag != null)
		{
			m_gulidFlag.sprite = PathUtil.GetFlag(icon);
		}
	}

	#region 初始化按钮点击
	public override void Awake(GameObject go)
	{
		base.Awake(go);

		// Sent before any widget field is assigned, so the mediator is registered while every
		// reference is still null.
		AppFacade.Instance.SendNotification("command_social", this);
		m_guildTog = GoHelper.Get<Toggle>(transform, "tab_union");
		m_friendTog = GoHelper.Get<Toggle>(transform, "tab_friend");
		#region 公会未加入
		// 引用:公会未加入
		m_gulidUnJoinGo = GoHelper.GetGo(transform, "guild_un_join");
		m_GuildList = GoHelper.Get<Transform>(m_gulidUnJoinGo.transform, "join_social_content");
		// Removes any rows already under the guild list in the prefab before real data arrives.
		GoHelper.ClearChild(m_GuildList);

		m_waiting = GoHelper.Get<Transform>(m_gulidUnJoinGo.transform, "waiting");
		m_serachGuild = GoHelper.Get<Button>(m_gulidUnJoinGo.transform, "btn_search");
		m_freashGuild = GoHelper.Get<Button>(m_gulidUnJoinGo.transform, "btn_refresh");
		m_recommandCountry = GoHelper.Get<Image>(m_gulidUnJoinGo.transform, "img_bt_flat_bt");
		m_gulidCreate = GoHelper.Get<Button>(m_gulidUnJoinGo.transform, "btn_create");
		#endregion
		#region 已加入公会
		// 引用:公会已加入
		m_joined = GoHelper.Get<Transform>(transform, "guild_joined");
		// SetValue_InitGuild and SetValue_InitNoneGuild toggle this object against
		// m_gulidUnJoinGo.
		m_gulidJoinGo = m_joined.gameObject;

		m_listWaiting = GoHelper.Get<Transform>(m_joined, "waiting");
		m_listContent = GoHelper.Get<Transform>(m_joined, "node_sv_content");

		Transform sv_member = m_listContent.Find("sv_member");
		// This list_content under sv_member is the single container that all three joined-panel
		// lists share.
		m_memberList = GoHelper.Get<Transform>(sv_member, "list_content");

		m_guildRank = GoHelper.Get<Text>(m_joined, "txt_rank");

		// The three tab toggles are searched from the view root rather than m_joined. Each one
		// forwards both on and off changes, passing the state as the notification body.
		m_togHistory = GoHelper.Get<Toggle>(transform, "tab_event");
		m_togHistory.onValueChanged.AddListener(delegate (bool isOn)
		{
			AppFacade.Instance.SendNotification("VIEW_GUILD_INIT_HISTORY", isOn);
		});

		m_togMember = GoHelper.Get<Toggle>(transform, "tab_member");
		m_togMember.onValueChanged.AddListener(delegate (bool isOn)
		{
			AppFacade.Instance.SendNotification("VIEW_GUILD_INIT_MEMBER", isOn);
		});

		m_togAppleFor = GoHelper.Get<Toggle>(transform, "tab_examine");
		m_togAppleFor.onValueChanged.AddListener(delegate (bool isOn)
		{
			AppFacade.Instance.SendNotification("VIEW_GUILD_INIT_APPLE_FOR", isOn);
		});

		m_gulidFlag = GoHelper.Get<Image>(m_joined, "img_flag");
		m_name = GoHelper.Get<Text>(m_joined, "txt_guild_name");
		m_level = GoHelper.Get<Text>(m_joined, "txt_guild_lv");
		m_coinValue = GoHelper.Get<Text>(m_joined, "txt_fund_member");
		m_coinBar = GoHelper.Get<Image>(m_joined, "img_fund_fill");
		m_leaderName = GoHelper.Get<Text>(m_joined, "txt_president_name");
		m_memberCount = GoHelper.Get<Text>(m_joined, "txt_member");
		m_upkeep = GoHelper.Get<Text>(m_joined, "txt_cost_member");
		m_introduction = GoHelper.Get<Text>(m_joined, "txt_declaration");
		Transform right_contribution = GoHelper.Get<Transform>(m_joined, "right_contribution");
		m_myContribute = GoHelper.Get<Text>(right_contribution, "txt_num_1");
		m_myAllContribute = GoHelper.Get<Text>(right_contribution, "txt_num_2");
		// The contribution block starts hidden, and nothing in this class shows it again.
		right_contribution.gameObject.SetActive(false);

		m_exitBtn = GoHelper.Get<Button>(m_joined, "btn_exit");
		m_checkMnember = GoHelper.Get<Button>(m_joined, "btn_audit");
		m_memberBtn = GoHelper.Get<Button>(m_joined, "btn_member");
		m_contributeBtn = GoHelper.Get<Button>(m_joined, "btn_contribution");
		Button exchangeContributionBtn = GoHelper.Get<Button>(m_joined, "btn_exchange");
		Transform tr = transform.Find("UI_contribution");
		// Opens the exchange view directly without sending a notification.
		exchangeContributionBtn.onClick.AddListener(() =>
		{
			UIView.ShowUI<ExchangeContributionView>();
		});

		m_declarationBtn = GoHelper.Get<Button>(m_joined, "btn_declaration");
		m_changeFlagBtn = GoHelper.Get<Button>(m_joined, "btn_change_flag");
		m_upgradeBtn = GoHelper.Get<Button>(m_joined, "btn_upgrade");
		#endregion
		// 引用:好友
		Transform pan_friend = transform.Find("img_bg/pan_social/pan_friend");
		m_Friend = pan_friend.gameObject;
		m_friendList = GoHelper.Get<Transform>(pan_friend, "content_friend");
		m_friendInvite = GoHelper.Get<Button>(pan_friend, "but_add");
		m_friendDel = GoHelper.Get<Button>(pan_friend, "but_del");
		m_friendReq = GoHelper.Get<Button>(pan_friend, "but_req");
		m_friendReqCount = GoHelper.Get<Text>(pan_friend, "txt_req_count");
		m_frienCount = GoHelper.Get<Text>(pan_friend, "txt_friendsNum");

		// Must run last because every listener it attaches depends on the references resolved
		// above.
		InitView();
	}

	public override void Active()
	{
		base.Active();
		// Sent on every activation, so the content can be requested again each time the panel is
		// shown.
		AppFacade.Instance.SendNotification("view_social_init_view");
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Hide()
	{
		base.Hide();
	}

	#endregion

	/// <summary>
	/// Unlike the guild row builders, this always adds a new FriendItemView without checking for
	/// one already on the prefab.
	/// </summary>
	private void CreateItem_Friend(BriefUserInfoVo vo)
	{
		var item = PathUtil.GetHallItem("item_friend");


		item.transform.SetParent(m_friendList);
		item.transform.localScale = Vector3.one;
		FriendItemView view = item.AddComponent<FriendItemView>();
		view.InitView(vo);
	}

	/// <summary>
	/// Called once from Awake, so each listener is attached a single time. The two tab toggles
	/// notify only when they turn on, which avoids a second request from the tab being turned off.
	/// </summary>
	private void InitView()
	{
		if (m_guildTog != null)
		{
			m_guildTog.onValueChanged.AddListener(delegate (bool isOn)
			{
				if (isOn)
				{
					AppFacade.Instance.SendNotification("view_social_update_guild_info");
				}
			});
		}
		if (m_friendTog != null)
		{
			m_friendTog.onValueChanged.AddListener(delegate (bool isOn)
			{
				if (isOn)
				{
					AppFacade.Instance.SendNotification("VIEW_SOCIAL_UPDATE_FRIEND_LIST");
				}
			});
		}
		if (m_gulidCreate != null)
		{
			m_gulidCreate.onClick.AddListener(() =>
			{
				UIView.ShowUI<GuildCreateView>();
			});
		}
		if (m_friendInvite != null)
		{
			m_friendInvite.onClick.AddListener(() =>
			{
				UIView.ShowUI<FriendAddView>();
			});
		}
		if (m_friendDel != null)
		{
			// Deletion starts disabled, and SetDeleteBtnState is the only other place that changes
			// it.
			m_friendDel.interactable = false;
			m_friendDel.onClick.AddListener(() =>
			{
				AppFacade.Instance.SendNotification("VIEW_FRIEND_DEL_SEND_DEL");
			});
		}
		if (m_friendReq != null)
		{
			m_friendReq.onClick.AddListener(() =>
			{
				UIView.ShowUI<FriendReqView>();
			});
		}
		if (m_exitBtn != null)
		{
			m_exitBtn.onClick.AddListener(() =>
			{
				// Asks for confirmation first. Only the right-hand button sends the leave request,
				// and the left one closes the box with no action.
				UIView.ShowUI<MessageBoxView>(new MessageBoxCallback
				{
					content = "是否確認離開公會！",
					leftBtnCb = () =>
					{
					},
					rightBtnCb = () =>
					{
						AppFacade.Instance.SendNotification("view_guild_send_leave_req");
					}
				});

			});
		}
		if (m_checkMnember != null)
		{
			m_checkMnember.onClick.AddListener(() =>
			{
				UIView.ShowUI<GuildApplyForView>();
			});
		}
		if (m_memberBtn != null)
		{
			m_memberBtn.onClick.AddListener(() =>
			{
				UIView.ShowUI<GuildMemberMgrView>();
			});
		}
		if (m_contributeBtn != null)
		{
			m_contributeBtn.onClick.AddListener(() =>
			{
				UIView.ShowUI<GuildContributionView>();
			});
		}
		if (m_declarationBtn != null)
		{
			m_declarationBtn.onClick.AddListener(() =>
			{
				// The declaration view and the flag button below both pass the guild-country mode.
				// The recommend flag near the end passes the recommend mode instead.
				UIView.ShowUI<GuildDeclarationView>(enCountryUI.enModifyGuildCountry);
			});
		}
		if (m_changeFlagBtn != null)
		{
			m_changeFlagBtn.onClick.AddListener(() =>
			{
				UIView.ShowUI<ChangeCountryView>(enCountryUI.enModifyGuildCountry);
			});
		}
		if (m_upgradeBtn != null)
		{
			m_upgradeBtn.onClick.AddListener(() =>
			{
				AppFacade.Instance.SendNotification("view_guild_send_upgrade_req");
			});
		}
		if (m_Friend != null)
		{
			// The friend panel starts hidden, so the guild tab content is what shows first.
			m_Friend.SetActive(false);
		}
		if (m_serachGuild != null)
		{
			m_serachGuild.onClick.AddListener(() =>
			{
				UIView.ShowUI<GuildJoinView>();
			});
		}

		if (m_freashGuild != null)
		{
			m_freashGuild.onClick.AddListener(() =>
			{
				AppFacade.Instance.SendNotification("view_guild_join_refreash");
			});
		}

		if (m_recommandCountry != null)
		{
			// The recommended-country flag works as a button only if its image object also carries
			// a Button component.
			Button btn = m_recommandCountry.GetComponent<Button>();
			if (btn != null)
			{
				btn.onClick.AddListener(() =>
				{
					UIView.ShowUI<ChangeCountryView>(enCountryUI.enModifyGuildRecommend);
				});
			}
		}
	}

	public void SetCheckMemberBtnAcitive(bool value)
	{
		// Uses Unity's object truth test, which is also false for a destroyed widget, not only for
		// a null reference.
		if (m_checkMnember)
		{
			m_checkMnember.gameObject.SetActive(value);
		}
	}

	public void SetValue_CheckMemberTips(int num)
	{
		if (m_checkMnember == null)
		{
			return;
		}
		// The badge image and count are looked up on each call rather than cached. Nothing changes
		// if either one is missing.
		Image img = GoHelper.Get<Image>(m_checkMnember, "img_tips");
		Text txt = GoHelper.Get<Text>(m_checkMnember, "txt_tips");
		if (img == null || txt == null)
		{
			return;
		}
		// Zero or a negative number hides the badge. For example, 3 shows the badge with the text
		// "3".
		if (num <= 0)
		{
			img.gameObject.SetActive(false);
			txt.gameObject.SetActive(false);
		}
		else
		{
			img.gameObject.SetActive(true);
			txt.gameObject.SetActive(true);
			txt.text = num.ToString();
		}
	}

	public ScrollDynamicContent GetScrollDynamicContent()
	{
		return m_scrollDynamicContent;
	}
	public void ShowGuildJoinedWaiting(bool active)
	{
		// Has no null checks, so it must not be called before Awake has assigned both transforms.
		m_listWaiting.gameObject.SetActive(active);
		m_listContent.gameObject.SetActive(!active);
	}
}

public class SocialViewCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->SocialViewCommand.Execute()");

		// The notification body is the SocialView instance that Awake sent, and the new mediator
		// wraps it.
		SocialView view = noti.Body as SocialView;
		AppFacade.Instance.RegisterMediator(new SocialMediator(view));
	}
}

public class SocialViewCloseCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->SocialViewCloseCommand.Execute()");
		// Removes the mediator by the literal name "SocialMediator", which has to match the name
		// SocialMediator registers under.
		AppFacade.Instance.RemoveMediator("SocialMediator");
	}
}

public class GuildCreateViewCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		Debug.Log("Command----->GuildCreateViewCommand.Execute()");

		// Follows the same pattern as SocialViewCommand, turning the notification body into a
		// GuildCreateMediator.
		GuildCreateView view = noti.Body as GuildCreateView;
		AppFacade.Instance.RegisterMediator(new GuildCreateMediator(view));
	}
}
