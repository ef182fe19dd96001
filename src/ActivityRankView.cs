/*
 * Pop-up ranking panel for a daily activity. It shows either a player list or a guild list in a
 * scroll view, plus a pinned row for the local player or guild. The constructor registers the open
 * and close commands. Awake sends the open notification with the view as body so a mediator can
 * attach, then caches the template objects and hides them. Active sends the init notification with
 * the view's data and plays the pop-in. ShowWaiting, ShowRoleRank and ShowGuildRank are public
 * entry points that switch which rows are visible, and the inherited m_playing flag blocks Active
 * and Hide while an animation runs.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActivityRankView : UIView
{
	private Text m_txtTitle;
	private ScrollRect m_scrollRect;
	private Transform m_itemContent;
	private Transform m_roleItem;
	private Transform m_guildItem;
	private Transform m_myRoleItem;
	private Transform m_myGuildItem;
	private Transform m_myNoGuildItem;
	private Transform m_waiting;
	private ScrollDynamicContent m_dynamicContent;
	private List<Transform> m_itemList = new List<Transform>();
	/// <summary>
	/// Runs before Awake, so both commands are registered before Awake sends the open notification.
	/// </summary>
	public ActivityRankView() : base(UIView.UIType.PopUp, UIView.UIMode.DoNothing, UIView.UICollider.Normal)
	{
		uiPath = PathUtil.GetHallUIPath("UIRankActivity");
		AppFacade.Instance.RegisterCommand("view_activity_rank", typeof(ActivityRankCommand));
		AppFacade.Instance.RegisterCommand("view_close_activity_rank", typeof(ActivityRankCloseCommand));
	}

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		AppFacade.Instance.SendNotification("view_activity_rank", this);
		m_txtTitle = GoHelper.Get<Text>(transform, "txt_title");
		m_scrollRect = GoHelper.Get<ScrollRect>(transform, "sr_item");
		// List rows and their templates are looked up under the scroll rect's content, while the
		// pinned rows hang directly under the panel root.
		m_itemContent = GoHelper.Get<Transform>(m_scrollRect, "item_list");
		m_dynamicContent = m_itemContent.GetComponent<ScrollDynamicContent>();
		m_roleItem = GoHelper.Get<Transform>(m_itemContent, "role_item");
		m_guildItem = GoHelper.Get<Transform>(m_itemContent, "guild_item");
		m_myRoleItem = GoHelper.Get<Transform>(transform, "my_role_item");
		m_myGuildItem = GoHelper.Get<Transform>(transform, "my_guild_item");
		m_myNoGuildItem = GoHelper.Get<Transform>(transform, "my_guild_item_2");
		m_waiting = GoHelper.Get<Transform>(transform, "waiting");
		// Templates and pinned rows start hidden; each Show method switches on only the ones that
		// fit the chosen list.
		m_roleItem.gameObject.SetActive(false);
		m_guildItem.gameObject.SetActive(false);
		m_myRoleItem.gameObject.SetActive(false);
		m_myGuildItem.gameObject.SetActive(false);
		m_myNoGuildItem.gameObject.SetActive(false);
		m_waiting.gameObject.SetActive(false);
	}

	public override void Active()
	{
		base.Active();
		// base.Active has already run; while a pop-in or fade is playing, the init notification
		// and the animation are skipped.
		if (m_playing)
		{
			return;
		}
		AppFacade.Instance.SendNotification("view_activity_rank_init", this.data);
		m_playing = true;
		// m_playing stays true until the pop-in callback clears it, so a second Active or a Hide
		// during the animation does nothing.
		PopupHelper.Popup(transform.Find("node_content"), delegate
		{
			m_playing = false;
		});
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Hide()
	{
		if (m_playing)
		{
			return;
		}
		m_playing = true;
		// base.Hide runs only inside the fade callback, so the panel stays up until the fade ends;
		// calls made during any running animation are dropped.
		PopupHelper.Fade(transform.Find("node_content"), delegate
		{
			m_playing = false;
			base.Hide();
		});
	}

	public ScrollDynamicContent DynamicContent
	{
		get
		{
			return m_dynamicContent;
		}
	}

	/// <summary>
	/// Loading state: hides the list and both pinned rows and shows the waiting marker.
	/// </summary>
	public void ShowWaiting()
	{
		m_waiting.gameObject.SetActive(true);
		m_myGuildItem.gameObject.SetActive(false);
		m_myRoleItem.gameObject.SetActive(false);
		m_itemContent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Switches to the player list: it uses the role template, scrolls to the top (normalized
	/// position 1) and fills the pinned row. It then hands ScrollDynamicContent a callback that
	/// fills the row for a given index.
	/// </summary>
	public void ShowRoleRank(bool bWeekend, ActivityRoleList roleListData)
	{
		m_waiting.gameObject.SetActive(false);
		m_myGuildItem.gameObject.SetActive(false);
		m_myNoGuildItem.gameObject.SetActive(false);
		m_myRoleItem.gameObject.SetActive(true);
		m_itemContent.gameObject.SetActive(true);
		m_dynamicContent.goItemPrefab = m_roleItem.gameObject;
		m_scrollRect.verticalNormalizedPosition = 1;
		InitMyRoleInfo(bWeekend, roleListData);

		List<ActivityRoleVo> roleList = roleListData.list;

		ConfigProxy configProx = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
		EventBaseCfgVo eventCfg = configProx.Cfg.Event;

		// The callback captures roleList, bWeekend and eventCfg from this call, so it keeps using
		// this data until another Show call replaces initItemView. Indexes outside the list are
		// logged and the item is left unchanged.
		DynamicContent.initItemView = delegate (int nIndex, Transform item){
			if (nIndex < 0 || nIndex >= roleList.Count)
			{
				Debug.Log("ScrollDynamicContent bug #1");
				return;
			}
			ActivityRoleVo roleVo = roleList[nIndex];
			PlayerActivityRankItemView playerItemView = item.GetComponent<PlayerActivityRankItemView>();
			// The view component is added the first time a given item transform is filled, and
			// reused after that.
			if (playerItemView == null)
			{
				playerItemView = item.gameObject.AddComponent<PlayerActivityRankItemView>();
			}
			playerItemView.UserName = roleVo.profile.name;
			playerItemView.UserID = roleVo.profile.uid;
			playerItemView.AvatarID = roleVo.profile.avatar;
			playerItemView.Value = roleVo.value;
			playerItemView.Rank = roleVo.rank;
			playerItemView.Country = roleVo.profile.country;
			playerItemView.Level = roleVo.profile.level;

			//  奖励物品
			List<RewardVo> listReward = null;
			// bWeekend picks the weekend or the weekday reward table; both lookups take the row's
			// rank.
			if (bWeekend)
			{
				List<RewardCfgVo> itemReward = eventCfg.rank_reward.GetWeekendReward(roleVo.rank);
				listReward = ObjectUtil.RewardCfgVo2RewardVo(itemReward);
			}
			else
			{
				List<RewardCfgVo> itemReward = eventCfg.rank_reward.GetWeekdayReward(roleVo.rank);
				listReward = ObjectUtil.RewardCfgVo2RewardVo(itemReward);
			}
			// Only the first converted reward is shown; a null conversion result leaves Reward
			// null.
			playerItemView.Reward = listReward == null ? null : listReward[0];
			playerItemView.InitView();
		};
		// The row count is passed once the prefab and callback are in place.
		DynamicContent.Init(roleList.Count);
	}

	/// <summary>
	/// Guild counterpart of ShowRoleRank, using the guild template and the guild reward tables; the
	/// value is shown as text via ToString. The no-guild row is handled by InitMyGuildInfo.
	/// </summary>
	public void ShowGuildRank(bool bWeekend, ActivityGuildList guildListData)
	{
		m_waiting.gameObject.SetActive(false);
		m_myRoleItem.gameObject.SetActive(false);
		m_itemContent.gameObject.SetActive(true);
		m_dynamicContent.goItemPrefab = m_guildItem.gameObject;
		m_scrollRect.verticalNormalizedPosition = 1;
		InitMyGuildInfo(bWeekend, guildListData);

		ConfigProxy configProx = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
		EventBaseCfgVo eventCfg = configProx.Cfg.Event;

		List<ActivityGuildVo> guildList = guildListData.list;

		// Same index guard and lazy component setup as the player callback.
		DynamicContent.initItemView = delegate (int nIndex, Transform item){
			if (nIndex < 0 || nIndex >= guildList.Count)
			{
				Debug.Log("ScrollDynamicContent bug #1");
				return;
			}
			ActivityGuildVo guildVo = guildList[nIndex];
			GuildActivityRankItemView guildItemView = item.GetComponent<GuildActivityRankItemView>();

			if (guildItemView == null)
			{
				guildItemView = item.gameObject.AddComponent<GuildActivityRankItemView>();
			}
			guildItemView.UserName = guildVo.profile.name;
			guildItemView.UserID = guildVo.profile.gid;
			guildItemView.Level = guildVo.profile.level;
			guildItemView.Value = guildVo.value.ToString();

			guildItemView.Rank = guildVo.rank;
			guildItemView.Country = guildVo.profile.country;

			// 奖励物品
			List<RewardVo> listReward = null;
			if (bWeekend)
			{
				List<RewardCfgVo> itemReward = eventCfg.guild_rank_reward.GetWeekendReward(guildVo.rank);
				listReward = ObjectUtil.RewardCfgVo2RewardVo(itemReward);
			}
			else
			{
				List<RewardCfgVo> itemReward = eventCfg.guild_rank_reward.GetWeekdayReward(guildVo.rank);
				listReward = ObjectUtil.RewardCfgVo2RewardVo(itemReward);
			}
			guildItemView.Reward = listReward == null ? null : listReward[0];

			// Guild rows finish with InitNormalView rather than InitView.
			guildItemView.InitNormalView();
		};
		DynamicContent.Init(guildList.Count);
	}

	/// <summary>
	/// Builds the pinned row for the local player. It starts from UserProxy's profile with the
	/// list-level value and rank -1, and is overwritten from the first list entry whose uid
	/// matches.
	/// </summary>
	private void InitMyRoleInfo(bool bWeekend, ActivityRoleList roleListData)
	{
		Transform trItem = m_myRoleItem;
		PlayerActivityRankItemView playerItemView = trItem.GetComponent<PlayerActivityRankItemView>();
		if (playerItemView == null)
		{
			playerItemView = GoHelper.Add<PlayerActivityRankItemView>(trItem);
		}
		UserProxy up = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		ConfigProxy configProx = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
		EventBaseCfgVo eventCfg = configProx.Cfg.Event;

		// 服务器提供的数据其实是全量的，表示整个活动的排行榜，因此并不只有上榜的人员信息
		// 而本地数据，则包含的还有玩家个人的信息
		UserResResult info = up.UserInfo;
		playerItemView.UserName = info.name;
		playerItemView.UserID = info.uid;
		playerItemView.AvatarID = info.avatar;
		playerItemView.Value = roleListData.value;
		playerItemView.Country = info.country;
		// -1 is kept when the player is not in the list.
		playerItemView.Rank = -1;
		playerItemView.Level = info.level;

		List<ActivityRoleVo> roleList = roleListData.list;
		foreach (ActivityRoleVo roleVo in roleList)
		{
			if (roleVo.profile.uid != playerItemView.UserID)
			{
				continue;
			}

			playerItemView.Rank = roleVo.rank;
			playerItemView.Level = roleVo.profile.level;
			// A match replaces rank, level and value with the list's data; Reward is only assigned
			// here, so with no match this call does not set it.
			playerItemView.Value = roleVo.value;

			// 奖励物品
			List<RewardVo> listReward = null;
			if (bWeekend)
			{
				List<RewardCfgVo> itemReward = eventCfg.rank_reward.GetWeekendReward(roleVo.rank);
				listReward = ObjectUtil.RewardCfgVo2RewardVo(itemReward);
			}
			else
			{
				List<RewardCfgVo> itemReward = eventCfg.rank_reward.GetWeekdayReward(roleVo.rank);
				listReward = ObjectUtil.RewardCfgVo2RewardVo(itemReward);
			}
			playerItemView.Reward = listReward == null ? null : listReward[0];
			// The loop stops at the first matching uid.
			break;
		}

		playerItemView.InitView();
	}

	/// <summary>
	/// Builds the pinned guild row. A guild id of 0 or below counts as no guild: the alternate
	/// no-guild row is shown instead and nothing else is filled.
	/// </summary>
	private void InitMyGuildInfo(bool bWeekend, ActivityGuildList guildListData)
	{
		GuildProxy guildProx = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
		int myGuildId = guildProx.UserInfoResult.gid;
		if (myGuildId <= 0)
		{
			m_myNoGuildItem.gameObject.SetActive(true);
			m_myGuildItem.gameObject.SetActive(false);
			return;
		}
		// From here the player has a guild, so its row is shown and the placeholder hidden.
		m_myNoGuildItem.gameObject.SetActive(false);
		m_myGuildItem.gameObject.SetActive(true);

		Transform guildItem = m_myGuildItem;
		GuildActivityRankItemView guildItemView = guildItem.GetComponent<GuildActivityRankItemView>();
		if (guildItemView == null)
		{
			guildItemView = GoHelper.Add<GuildActivityRankItemView>(guildItem);
		}
		ConfigProxy configProx = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
		EventBaseCfgVo eventCfg = configProx.Cfg.Event;

		// 服务器提供的数据其实是全量的，表示整个活动的排行榜，因此并不只有上榜的人员信息
		// 而本地数据，则包含的还有玩家个人的信息
		GuildInfoProfile info = guildProx.Info;
		guildItemView.UserName = info.name;
		guildItemView.UserID = info.gid;
		guildItemView.Level = info.level;
		// Before matching, the value shown is the guild's own guildCoin; a list match replaces it
		// with the ranked value.
		guildItemView.Value = info.guildCoin.ToString();
		guildItemView.Rank = -1;
		guildItemView.Country = info.country;

		List<ActivityGuildVo> roleList = guildListData.list;
		foreach (ActivityGuildVo guildVo in roleList)
		{
			// Matching uses the id from GuildProxy.UserInfoResult, while the displayed id comes
			// from GuildProxy.Info.
			if (guildVo.profile.gid != myGuildId)
			{
				continue;
			}

			guildItemView.Rank = guildVo.rank;
			guildItemView.Level = guildVo.profile.level;
			guildItemView.Value = guildVo.value.ToString();

			// 奖励物品
			List<RewardVo> listReward = null;
			if (bWeekend)
			{
				List<RewardCfgVo> itemReward = eventCfg.guild_rank_reward.GetWeekendReward(guildVo.rank);
				listReward = ObjectUtil.RewardCfgVo2RewardVo(itemReward);
			}
			else
			{
				List<RewardCfgVo> itemReward = eventCfg.guild_rank_reward.GetWeekdayReward(guildVo.rank);
				listReward = ObjectUtil.RewardCfgVo2RewardVo(itemReward);
			}
			guildItemView.Reward = listReward == null ? null : listReward[0];
			break;
		}
		guildItemView.InitNormalView();
	}

	/// <summary>
	/// Casts the data passed when the view was shown; any other type throws InvalidCastException.
	/// </summary>
	public DailyActivityVo Activity
	{
		get
		{
			return (DailyActivityVo)this.data;
		}
	}

	public void SetTitle(string title)
	{
		m_txtTitle.text = title;
	}
}
