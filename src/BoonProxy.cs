/*
 * Tracks the hall's bonus state: the daily login reward info, the online reward level that is due
 * next, and the UTC time that level's countdown started. Each Send method makes a hall-server
 * request. Its callback updates this state, asks UserProxy to reload user data, shows a reward tip
 * and sends notifications so the boon views and hall redraw. The IsRewardable methods read the
 * cached state together with the config to decide whether a claim is possible now. SendLoginInfo
 * must have answered before SendLoginReward, which reads m_loginInfo.nextReward.
 */
using System;
using System.Linq;
using UnityEngine;

public class BoonProxy : Proxy, IProxy
{
    public static string NAME = "BoonProxy";

    /// <summary>
    /// Null until the first loginRewardInfo reply arrives; IsRewardableLogin returns false while it
    /// is null.
    /// </summary>
    private LoginInfoResult m_loginInfo;

    /// <summary>
    /// Index of the next online reward level to claim. It is set from the server by SendOnlineInfo
    /// and incremented locally after each claim.
    /// </summary>
    private int m_onlineRewardLevel = 0;
    /// <summary>
    /// The initializer runs at construction, so the first online countdown counts from when the
    /// proxy was created. It restarts from each successful claim.
    /// </summary>
    private int m_onlineRewardTime = TimeUtil.GetUtcTime();

    public BoonProxy() : base(NAME)
    {
    }

    ~BoonProxy()
    {

    }
    #region common
    public int GetCurOnlineRewardLevel()
    {
        return m_onlineRewardLevel;
    }

    public int GetLastOnlineRewardTime()
    {
        return m_onlineRewardTime;
    }

    public LoginInfoResult GetLoginRewardInfo()
    {
        return m_loginInfo;
    }
    #endregion
    #region action
    public void SendLoginInfo()
    {
        NetHelper.Instance.Send<LoginInfoRes>(enServerType.Hall, "loginRewardInfo", null
            , new SocketCallBackOne<LoginInfoRes>((LoginInfoRes res) =>
            {
                this.m_loginInfo = res.result;
                AppFacade.Instance.SendNotification("view_boon_set_data_login");
                AppFacade.Instance.SendNotification("ui_view_boon_tips_num");
            }));
    }

    public void SendLoginReward()
    {
        LoginRewardReq arg = new LoginRewardReq();
        // Claims the reward the last reply named as next; the reply's nextReward then replaces it,
        // so the following claim targets the new one.
        arg.id = m_loginInfo.nextReward.id;

        NetHelper.Instance.Send<LoginRewardRes>(enServerType.Hall, "loginRewardReward", arg
            , new SocketCallBackOne<LoginRewardRes>((LoginRewardRes res) =>
            {
                this.m_loginInfo.nextReward = res.result.nextReward;

                UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                userProxy.SendMeImportantInfo();

                string txt = StringUtil.GetI18nText("txt_reward_obtain_tips");
                txt = string.Format(txt, ItemUtil.GetRewardTips(res.result.reward));
                TipsNoticeView.getInstance.ShowTips(txt);

                AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
                AppFacade.Instance.SendNotification("view_boon_set_data_login");
                AppFacade.Instance.SendNotification("ui_view_boon_tips_num");
            }));
    }

    public void SendOnlineInfo()
    {
        NetHelper.Instance.Send<OnlineInfoRes>(enServerType.Hall, "onlineRewardInfo", null
            , new SocketCallBackOne<OnlineInfoRes>((OnlineInfoRes res) =>
            {
                // Only the level is taken from the reply; m_onlineRewardTime keeps its current
                // value.
                this.m_onlineRewardLevel = res.result.level;
            }));
    }

    public void SendOnlineReward()
    {
        OnlineRewardReq arg = new OnlineRewardReq();
        arg.level = this.m_onlineRewardLevel;

        NetHelper.Instance.Send<OnlineRewardRes>(enServerType.Hall, "onlineRewardReward", arg
            , new SocketCallBackOne<OnlineRewardRes>((OnlineRewardRes res) =>
            {
                // Advances the level locally instead of asking the server again, and restarts the
                // countdown from now, so IsRewardableOnline waits the next level's full time.
                this.m_onlineRewardLevel++;
                this.m_onlineRewardTime = TimeUtil.GetUtcTime();

                UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                userProxy.SendMeImportantInfo();

                string txt = StringUtil.GetI18nText("txt_reward_obtain_tips");
                txt = string.Format(txt, ItemUtil.GetRewardTips(res.result.reward));
                TipsNoticeView.getInstance.ShowTips(txt);
                
                AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
                AppFacade.Instance.SendNotification("ui_view_boon_tips_num");
                AppFacade.Instance.SendNotification("view_boon_set_data_online");
            }));
    }

    static SocketCallBackOne<MonthCardRewardRes> mb;
    public void SendMonthCardReward()
    {
        NetHelper.Instance.Send<MonthCardRewardRes>(enServerType.Hall, "userCollectMonthCard", null
            , new SocketCallBackOne<MonthCardRewardRes>((MonthCardRewardRes res) =>
            {
                UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                userProxy.SendMeImportantInfo();
                // Stores the collect time locally at once, without waiting for the user info
                // reload requested above.
                userProxy.UserInfo.monthCardCollectDateline = TimeUtil.GetUtcTime();

                string txt = StringUtil.GetI18nText("txt_reward_obtain_tips");
                txt = string.Format(txt, ItemUtil.GetRewardTips(res.result));
                TipsNoticeView.getInstance.ShowTips(txt);
                
                AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
                AppFacade.Instance.SendNotification("ui_view_boon_tips_num");
                AppFacade.Instance.SendNotification("view_month_card_set_data");
            }));
    }

    static SocketCallBackOne<CDKeyRewardRes> mc;
    public void SendCDKeyReward(string cdkey)
    {
        CDKeyRewardReq arg = new CDKeyRewardReq();
        arg.code = cdkey;

        NetHelper.Instance.Send<CDKeyRewardRes>(enServerType.Hall, "codeRedeem", arg
            , new SocketCallBackOne<CDKeyRewardRes>((CDKeyRewardRes res) =>
            {
                UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                userProxy.SendMeImportantInfo();

                string txt = StringUtil.GetI18nText("txt_reward_obtain_tips");
                txt = string.Format(txt, ItemUtil.GetRewardTips(res.result));
                TipsNoticeView.getInstance.ShowTips(txt);

                AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
                AppFacade.Instance.SendNotification("ui_view_boon_tips_num");
                AppFacade.Instance.SendNotification("view_boon_set_data_cd_key");
            }));
    }

    #endregion

    #region request

    /// <summary>
    /// Returns true if either the online or the login reward is claimable now. The online reward is
    /// checked first and short-circuits. Month card and code rewards are not counted.
    /// </summary>
    public bool IsRewardable()
    {
        if (this.IsRewardableOnline())
        {
            return true;
        }

        if (this.IsRewardableLogin())
        {
            return true;
        }

        return false;
    }

    public bool IsRewardableOnline()
    {
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        OnlineRewardBaseCfgVo cfg = configProxy.Cfg.online_reward;
        int level = this.GetCurOnlineRewardLevel();
        int lastTime = this.GetLastOnlineRewardTime();

        // Levels run from 0 to max_level - 1; once level reaches max_level, every online reward
        // has been claimed.
        if (level >= cfg.max_level)
        {
            return false;
        }
        else
        {
            OnlineRewardCfgVo levelVo = cfg.GetLevelVo(level);
            if (levelVo == null)
            {
                Debug.LogFormat("Online Reward Error, invalid reward level = {0}", level);
                return false;
            }

            // Example: levelVo.time 300, lastTime 1000, now 1200 gives 200 elapsed and 100
            // remaining, so it is not claimable; at now 1300 the remainder clamps to 0 and it is.
            // The test is in effect elapsed >= time.
            int remainTime = Mathf.Max(0, levelVo.time - (TimeUtil.GetUtcTime() - lastTime));
            return remainTime <= 0;
        }
    }
    
    public bool IsRewardableLogin()
    {
        LoginInfoResult lri = this.GetLoginRewardInfo();
        if (lri == null)
        {
            return false;
        }
        
        // Both bounds subtract the user's time-zone offset from the server deadlines before
        // converting them, then compare against local DateTime.Now. The window includes both ends.
        DateTime start = TimeUtil.GetLocalDateTimeFromUtc(lri.nextReward.startDateline - lri.userTimeZoneOffset);
        DateTime end = TimeUtil.GetLocalDateTimeFromUtc(lri.nextReward.endDateline - lri.userTimeZoneOffset);
        DateTime now = DateTime.Now;
        if (now <= end && now >= start)
        {
            return true;
        }

        return false;
    }
    #endregion

}
