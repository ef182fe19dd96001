/*
 * Runs the ranking popup. It has two scroll lists: one for players, shared by the rich, win and
 * gift tabs, and one for guilds. Each list has a fixed "my" row above it. The constructor binds
 * VIEW_RANK to RankViewCommand. Awake then posts VIEW_RANK with this view so that a RankMediator
 * exists before any toggle fires; after that it caches the widgets, sets the rich tab as the
 * default and wires the four toggles. CreatePlayerItem and CreateGuildItem fill the "my" row and
 * hand ScrollDynamicContent a callback that fills each row by index. Active and Hide play the open
 * and close animations, guarded by m_playing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class RankView : UIView
{
    /// <summary>
    /// 排行榜数据容器
    /// </summary>
    private Transform m_playerContent = null;
    /// <summary>
    /// Each Create* method hands this scroller a callback and an item count.
    /// </summary>
    private ScrollDynamicContent m_playerDynamicContent = null;

    private Transform m_guildContent = null;
    private ScrollDynamicContent m_guildDynamicContnet = null;

    /// <summary>
    /// 排行榜Item
    /// </summary>
    private Transform m_richItem; // 富豪榜子项对象
    private Transform m_myRichItem; // 富豪榜自己的子项对象

    private Transform m_winItem; // 胜利榜子项对象
    private Transform m_myWinItem; // 胜利榜自己的子项对象

    private Transform m_rpItem; // 礼物榜子项对象
    private Transform m_myRPItem; // 礼物榜自己的子项对象

    private Transform m_guildItem; // 工会榜子项对象
    private Transform m_myGuildItem; // 工会榜自己的子项对象
    /// <summary>
    /// This row is shown in place of m_myGuildItem when the player has no guild.
    /// </summary>
    private Transform m_myNullGuildItem; // 工会榜自己的 未加入工会的对象

    /// <summary>
    /// 当前排行榜类型
    /// </summary>
    public enRankTab RankTab = enRankTab.enRankTab_Rich;

    public RankView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIRank");

        // Binding the command in the constructor means VIEW_RANK already has a handler when Awake
        // posts it.
        AppFacade.Instance.RegisterCommand(Notify.VIEW_RANK, typeof(RankViewCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        // The notification carries this view as its body, and RankViewCommand wraps it in a new
        // RankMediator.
        AppFacade.Instance.SendNotification(Notify.VIEW_RANK, this);

        Transform content = GoHelper.Get<Transform>(transform, "content");

        m_playerContent = GoHelper.Get<Transform>(content, "rich_item"); //获取玩家排行信息容器
        m_playerDynamicContent = GoHelper.Get<ScrollDynamicContent>(m_playerContent, "rich_item_list");
        m_richItem = GoHelper.Get<Transform>(m_playerContent, "item"); // 获取富豪排行Item模版容器
        m_myRichItem = content.Find("my_rich_item"); // 获取富豪排行自己的Item对象

        if (m_richItem != null)
        {
            m_richItem.gameObject.SetActive(false);
        }

        // The win and gift tabs share the rich template and the same player list container; only
        // their "my" rows differ.
        m_winItem = m_richItem; // 获取胜利排行Item模版容器
        m_myWinItem = content.Find("my_win_item"); // 获取胜利排行自己的Item对象

        m_rpItem = m_richItem; //获取礼物排行Item模版容器
        m_myRPItem = content.Find("my_gift_item"); // 获取礼物排行自己的Item对象
        m_myGuildItem = content.Find("my_guild_item"); // 获取工会排行自己的Item对象

        m_guildContent = GoHelper.Get<Transform>(content, "guild_item"); //获取工会排行信息容器
        m_guildDynamicContnet = GoHelper.Get<ScrollDynamicContent>(m_guildContent, "guild_item_list");
        m_guildItem = GoHelper.Get<Transform>(m_guildContent, "item"); // 获取工会排行Item模版容器
        if (m_guildItem != null)
        {
            m_guildItem.gameObject.SetActive(false);
        }
        m_myNullGuildItem = content.Find("my_guild_item_2"); // 获取工会排行自己的 未加入工会Item对象
        
        //默认
        RankTab = enRankTab.enRankTab_Rich;
        // Default state: the player list is visible, the guild list is hidden, and of the "my"
        // rows only the rich one shows.
        m_playerContent.gameObject.SetActive(true);
        m_guildContent.gameObject.SetActive(false);
        m_myRichItem.gameObject.SetActive(true);
        m_myWinItem.gameObject.SetActive(false);
        m_myRPItem.gameObject.SetActive(false);
        m_myGuildItem.gameObject.SetActive(false);
        m_myNullGuildItem.gameObject.SetActive(false);
        
        //金币排行
        Toggle xRich = GoHelper.Get<Toggle>(transform, "top_rich");
        // Toggles report both turning on and turning off. Only the on edge posts, so the toggle
        // being turned off sends nothing.
        xRich.onValueChanged.AddListener((bool bOn) =>
        {
            if (bOn)
            {
                AppFacade.Instance.SendNotification(Notify.VIEW_RANK_TAB_ON, enRankTab.enRankTab_Rich);
            }
        });

        //胜利排行
        Toggle xWin = GoHelper.Get<Toggle>(transform, "top_win");
        xWin.onValueChanged.AddListener((bool bOn) =>
        {
            if (bOn)
            {
                AppFacade.Instance.SendNotification(Notify.VIEW_RANK_TAB_ON, enRankTab.enRankTab_Win);
            }
        });

        //礼物排行
        Toggle xGiftPoint = GoHelper.Get<Toggle>(transform, "top_gift_point");
        xGiftPoint.onValueChanged.AddListener((bool bOn) =>
        {
            if (bOn)
            {
                AppFacade.Instance.SendNotification(Notify.VIEW_RANK_TAB_ON, enRankTab.enRankTab_RP);
            }
        });

        //公会排行
        Toggle xGuildPoint = GoHelper.Get<Toggle>(transform, "top_guild");
        xGuildPoint.onValueChanged.AddListener((bool bOn) =>
        {
            if (bOn)
            {
                AppFacade.Instance.SendNotification(Notify.VIEW_RANK_TAB_ON, enRankTab.enRankTab_Guild);
            }
        });
    }

    public override void Active()
    {
        base.Active();

        // This rebuilds the current tab from data already cached in RankProxy; network requests
        // only happen on VIEW_RANK_REFRESH_DATA. It is posted before the m_playing check, so it
        // runs even while an animation is playing.
        AppFacade.Instance.SendNotification(Notify.VIEW_RANK_UPDATE_CURRANK, RankTab);

        // If a popup or fade is still running, the call returns without starting a second
        // animation.
        if (m_playing)
        {
            return;
        }

        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"),
            () =>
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
        // Hide is ignored while any animation is running, including the opening popup. base.Hide
        // runs only once the fade completes.
        if (m_playing)
        {
            return;
        }

        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"),
            () =>
            {
                m_playing = false;
                base.Hide();
            });
    }

    /// <summary>
    /// 设置玩家排行榜
    /// </summary>
    /// <param name="list">列表数据(榜单)</param>
    /// <param name="tab">类型（设置导航名称）</param>
    public void CreatePlayerItem(List<RankRoleVo> list, enRankTab tab)
    {
        // The no-guild row belongs to the guild tab, so it is hidden for every player tab.
        m_myNullGuildItem.gameObject.SetActive(false);
        
        this.RankTab = tab;

        UserProxy userProxy = (UserProxy)AppFacade.Instance.RetrieveProxy(UserProxy.NAME);
        UserResResult userInfo = userProxy.UserInfo;
        
        m_playerContent.gameObject.SetActive(true);
        m_guildContent.gameObject.SetActive(false);

        // These defaults stand when the proxy holds no self rank for the tab.
        int rank = 0;
        int changeRank = 0;
        string value = string.Empty;
        RewardVo reward = null;
        
        Transform tran = null; // 排名Item模版容器
        Transform tranMy = null; // 自己排名信息的Item容器

        // textValue is a localized format string with a {0} slot. value is first built from live
        // user info, for example coin 1200 gives the string formatted with "1200". It is
        // overwritten below by the server's myRank.value when that is present.
        string textValue = "{0}"; 
        switch (tab)
        {
            case enRankTab.enRankTab_Rich:
                textValue = StringUtil.GetI18nText(I18nText.text_rank_rich);
                tran = m_richItem;
                value = string.Format(textValue, userInfo.coin.ToString());
                tranMy = m_myRichItem;
                break;
            case enRankTab.enRankTab_Win:
                textValue = StringUtil.GetI18nText(I18nText.text_rank_win);
                tran = m_winItem;
                value = string.Format(textValue, userInfo.gameStat.winCount.ToString());
                tranMy = m_myWinItem;
                break;
            case enRankTab.enRankTab_RP:
                textValue = StringUtil.GetI18nText(I18nText.text_rank_rp);
                tran = m_rpItem;
                value = string.Format(textValue, userInfo.giftPoint.ToString());
                tranMy = m_myRPItem;
                break;
                
        }
        // 自己的排行榜数据
        ConfigProxy configProxy = (ConfigProxy)AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME);
        RankBaseCfgVo cfg = configProxy.Cfg.Rank;
        RankProxy rankProxy =
            (RankProxy)AppFacade.Instance.RetrieveProxy(RankProxy.NAME);
        MyRankData myRank = rankProxy.GetMyRank(tab);
        if (myRank != null)
        {
            rank = myRank.rank;
            value = string.Format(textValue, myRank.value);
            // The reward is looked up by tab and rank, and only the first RewardVo is kept. A null
            // conversion result means no reward.
            List<RewardVo> lvo = ObjectUtil.RewardCfgVo2RewardVo(cfg.GetReward(tab, rank));
            reward = lvo == null ? null : lvo[0];
            // For example, lastRank 8 and rank 5 give -3, which PlayerRankItemView receives as a
            // move upward.
            changeRank = rank - myRank.lastRank;
        }
        // The item view component is added on first use and reused afterwards.
        PlayerRankItemView myRankItem = tranMy.GetComponent<PlayerRankItemView>();
        if (myRankItem == null)
        {
            myRankItem = GoHelper.Add<PlayerRankItemView>(tranMy);
        }
        myRankItem.UserName = userInfo.name;
        myRankItem.UserID = userInfo.uid;
        myRankItem.AvatarID = userInfo.avatar;
        myRankItem.Rank = rank;
        myRankItem.ChangeRank = changeRank;
        myRankItem.Value = value;
        myRankItem.Country = userInfo.country;
        myRankItem.Level = userInfo.level;
        myRankItem.Reward = reward;
        myRankItem.InitView();

        ScrollDynamicContent dyContent = m_playerDynamicContent;
        if (dyContent == null)
        {
            return;
        }
        // The delegate captures list, tab, textValue and cfg. Assigning it replaces the previous
        // tab's callback, so rows the scroller rebuilds later read the latest list.
        dyContent.initItemView = delegate(int nIndex, Transform item)
        {
            if (nIndex < 0 || nIndex > list.Count)
            {
                Debug.Log("ScrollDynamicContent bug #1");
                return;
            }
            RankRoleVo vo = list[nIndex];
            PlayerRankItemView pItem = item.GetComponent<PlayerRankItemView>();
            if (pItem == null)
            {
                pItem = GoHelper.Add<PlayerRankItemView>(item);
            }
            pItem.UserName = vo.profile.name;
            pItem.UserID = vo.profile.uid;
            pItem.AvatarID = vo.profile.avatar;
            // The value shown comes from a different profile field for each tab, all run through
            // the same format string.
            if (tab == enRankTab.enRankTab_Rich)
            {
                pItem.Value = string.Format(textValue, vo.profile.coin);
            }
            else if (tab == enRankTab.enRankTab_Win)
            {
                pItem.Value = string.Format(textValue, vo.profile.gameStat.winCount);
            }
            else if (tab == enRankTab.enRankTab_RP)
            {
                pItem.Value = string.Format(textValue, vo.profile.giftPoint);
            }
            pItem.Rank = vo.rank;
            // Same sign convention as the self row: a negative value means the entry moved up.
            pItem.ChangeRank = vo.rank - vo.lastRank;
            pItem.Country = vo.profile.country;
            pItem.Level = vo.profile.level;
            List<RewardVo> l = ObjectUtil.RewardCfgVo2RewardVo(cfg.GetReward(tab, vo.rank));
            pItem.Reward = l == null ? null : l[0];
            pItem.InitView();

        };
        // The callback must be assigned before Init, which receives the row count.
        dyContent.Init(list.Count);
        
        //设置列表滚动条 到 起始点
        ScrollRect rectRank = m_playerContent.GetComponent<ScrollRect>();
        // In a ScrollRect, a vertical normalized position of 1 is the top, so every rebuild
        // scrolls the list back to the first entry.
        rectRank.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// 设置公会排行榜
    /// </summary>
    /// <param name="list"></param>
    /// <param name="tab"></param>
    public void CreateGuildItem(List<RankGuildVo> list, enRankTab tab)
    {
        this.RankTab = tab;
        m_playerContent.gameObject.SetActive(false);
        m_guildContent.gameObject.SetActive(true);

        UserProxy userProxy = (UserProxy)AppFacade.Instance.RetrieveProxy(UserProxy.NAME);
        UserResResult userInfo = userProxy.UserInfo;
        GuildProxy guildProxy = (GuildProxy)AppFacade.Instance.RetrieveProxy(GuildProxy.NAME);
        // A gid above 0 means the player is in a guild. Otherwise name, value, level and country
        // keep their empty defaults.
        int gid = guildProxy.Gid;
        int rank = 0;
        int changeRank = 0;
       
        string textValue = StringUtil.GetI18nText(I18nText.text_rank_guide);
       
        string value = string.Empty;
        string name = string.Empty;
        int level = 0;
        string country = string.Empty;
        if(gid > 0)
        {
            // This shows the guild's own coin. It is overwritten by myRank.value when the server
            // sent self data for the guild tab.
            value = string.Format(textValue, guildProxy.Info.guildCoin);
            name = guildProxy.Info.name;
            level = guildProxy.Info.level;
            country = guildProxy.Info.country;
        }
        RewardVo reward = null;
        
        // 加入Item模版容器
        Transform tran = m_guildItem; 
        // 自己工会的Item容器
        Transform tranMy = m_myGuildItem;

        // 自己的排行榜数据
        ConfigProxy configProxy = (ConfigProxy)AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME);
        RankBaseCfgVo cfg = configProxy.Cfg.Rank;
        RankProxy rankProxy =
            (RankProxy)AppFacade.Instance.RetrieveProxy(RankProxy.NAME);
        // The guild self rank is stored under the enRankTab_Guild key in RankProxy.
        MyRankData myRank = rankProxy.GetMyRank(tab);
        if(myRank != null)
        {
            rank = myRank.rank;
            value = string.Format(textValue, myRank.value);
            List<RewardVo> lvo = ObjectUtil.RewardCfgVo2RewardVo(cfg.GetReward(tab, rank));
            reward = lvo == null ? null : lvo[0];
            changeRank = rank - myRank.lastRank;
        }

        // 工会Item
        {
            GuildRankItemView customItem = tranMy.GetComponent<GuildRankItemView>();
            if(customItem == null)
            {
                customItem = GoHelper.Add<GuildRankItemView>(tranMy);
            }
            // For guild rows, UserID holds the guild id.
            customItem.UserID = gid;
            customItem.UserName = name;
            customItem.Rank = rank;
            customItem.ChangeRank = changeRank;
            customItem.Value = value;
            customItem.Country = country;
            customItem.Level = level;
            customItem.Reward = reward;

            // 如果自己加入工会
            if(gid > 0)
            {
                // For a member, the own-guild row is drawn in full and shown, and the no-guild row
                // is hidden.
                customItem.InitNormalView();
                tranMy.gameObject.SetActive(true); // 显示自己Item
                m_myNullGuildItem.gameObject.SetActive(false); // 隐藏未加入工会的Item
            }
            else
            {
                // For a non-member, InitNullGuildView runs on the own-guild row's component, but
                // that row is then hidden and my_guild_item_2 is shown instead.
                customItem.InitNullGuildView();
                tranMy.gameObject.SetActive(false); // 隐藏自己Item
                m_myNullGuildItem.gameObject.SetActive(true); // 显示未加入工会的Item
            }
        }

        // 排行榜Item
        ScrollDynamicContent dyContent = m_guildDynamicContnet;
        if (dyContent == null)
        {
            return;
        }
        dyContent.initItemView = delegate(int nIndex, Transform item)
        {
            if (nIndex < 0 || nIndex > list.Count)
            {
                Debug.Log("ScrollDynamicContent bug #1");
                return;
            }
            RankGuildVo vo = list[nIndex];
            GuildRankItemView pItem = item.GetComponent<GuildRankItemView>();
            if(pItem == null)
            {
                pItem = GoHelper.Add<GuildRankItemView>(item);
            }
            // Guild entries fill the same properties from the guild profile, with the guild id in
            // UserID and guildCoin as the shown value.
            pItem.UserName = vo.profile.name;
            pItem.UserID = vo.profile.gid;
            pItem.Value = string.Format(textValue, vo.profile.guildCoin);
            pItem.Rank = vo.rank;
            pItem.ChangeRank = vo.rank - vo.lastRank;
            pItem.Country = vo.profile.country;
            pItem.Level = vo.profile.level;

            List<RewardVo> l = ObjectUtil.RewardCfgVo2RewardVo(cfg.GetReward(tab, vo.rank));

            pItem.Reward = l == null ? null : l[0];
            pItem.InitNormalView();
        };
        // As on the player tab, the callback is assigned before Init receives the row count.
        dyContent.Init(list.Count);

        //设置列表滚动条 到 起始点
        ScrollRect rectRank = m_guildContent.GetComponent<ScrollRect>();
        // This resets the guild list to the top, the same way as the player list.
        rectRank.verticalNormalizedPosition = 1;
    }
}
