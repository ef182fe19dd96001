/*
 * Holds the logged-in user's data on the client and keeps it in step with the hall server. Replies
 * to requests such as userGet and userImportantInfo overwrite fields of UserInfo. The proxy then
 * sends facade notifications so views redraw, and it fetches other proxies (item, store, config)
 * from AppFacade each time it needs them. A drop in coins leads into the bankruptcy check, which
 * may request aid and then refetch the important info, so that path loops back through
 * SetUserImportantInfo. Most methods read UserInfo directly, so it must be set before they run.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System.Linq;

public class UserProxy : Proxy
{
    /// <summary>
    /// Key under which the facade stores this proxy; other code looks the instance up with
    /// RetrieveProxy(UserProxy.NAME).
    /// </summary>
    public static string NAME = "UserProxy";

    public string Token { get; set; }

    /// <summary>
    /// Shared user record that this class and several mediators change in place. It is null until
    /// assigned, for example by SendUserGet.
    /// </summary>
    public UserResResult UserInfo { get; set; }


	/// <summary>
	/// SdkInfo is built with an empty TouchUser so isGoogleBinded can read touchUser straight away.
	/// Building the proxy also registers the push handlers with NetHelper.
	/// </summary>
	public UserProxy():
		base(NAME)
	{
        SdkInfo = new SdkLoginInfo();
        SdkInfo.touchUser = new TouchUser();
        RegisterMessage();
	}

    ~UserProxy()
    {
        RemoveMessage();
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// Merges a partial snapshot into UserInfo, and null input is ignored. When UserInfo is null,
    /// only the bag items are applied and the two closing notifications still fire. Coin and gem
    /// are copied together if either one differs. For example, coin going from 500 to 300 runs
    /// CheckBankrupt, while 300 to 500 skips it. availableTitle is always replaced, and any change
    /// to exp or level also resends the store info.
    /// </summary>
    public void SetUserImportantInfo(UserImportantInfoVo vo)
    {
        if (vo == null)
        {
            return;
        }
        UserResResult user = UserInfo;
        if (user != null)
        {
            if (user.coin != vo.coin || user.gem != vo.gem)
            {
                int oldCoin = user.coin;
                int oldGem = user.gem;
                user.coin = vo.coin;
                user.gem = vo.gem;

                // This runs after the new coin is stored because CheckBankrupt compares
                // UserInfo.coin with the threshold; moving it earlier would test the old balance.
                if (user.coin < oldCoin)
                {
                    this.CheckBankrupt();      // 只有输钱才检查，转账收钱不用检查
                }

                AppFacade.Instance.SendNotification(NotiConst.VIEW_UPDATE_COIN_GEN);
            }

			user.availableTitle = vo.availableTitle;
			if (user.exp != vo.exp || user.level != vo.level)
			{
	            user.exp = vo.exp;
	            user.level = vo.level;

	            // 等级可能变化
	            AppFacade.Instance.SendNotification(NotiConst.VIEW_HALL_UPDATE_INFO);
				// Store info is resent whenever exp or level changes, not only when the level
				// changes.
				var storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
				storeProxy.SendStoreInfo(true);
			}
        }

        // Bag items are applied even when UserInfo is null, so this step does not depend on an
        // earlier userGet.
        var itemProxy = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
        itemProxy.SetBagItems(vo.items);

        AppFacade.Instance.SendNotification(NotiConst.VIEW_HALL_UPDATE_INFO);
        AppFacade.Instance.SendNotification(NotiConst.BAG_VIEW_CURRENCY);
    }

    /// <summary>
    /// Titles from config that the user does not own yet. The list is empty until InitUnGetTitle
    /// runs, and each run assigns a new list, so a list returned earlier by GetUnTitle is not
    /// updated.
    /// </summary>
    private List<TitleCfgVo> m_unGetTitle = new List<TitleCfgVo>();
    public List<TitleCfgVo> GetUnTitle()
    {
        return m_unGetTitle;
    }

    /// <summary>
    /// Keeps every configured title whose id matches no entry in UserInfo.availableTitle, using a
    /// nested scan that costs titles times owned titles. Distinct uses TitleCfgVo's default
    /// equality. Needs UserInfo and the config to be loaded first.
    /// </summary>
    public void InitUnGetTitle()
    {
        List<TitleCfgVo> tmpList = new List<TitleCfgVo>();
        var configPoxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        foreach (var title in configPoxy.Cfg.User.title_list)
        {
            bool isGot = false;
            foreach (var v in UserInfo.availableTitle)
            {
                if (v.title == title.Value.id)
                {
                    isGot = true;
                    break;
                }
            }

            if (!isGot)
            {
                tmpList.Add(title.Value);
            }
        }

        m_unGetTitle = tmpList.Distinct().ToList();
    }

    /**
     * 检查是否破产，弹出救济面板
     */
    public void CheckBankrupt()
    {
        var configPoxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        // There are three outcomes. A balance at or above min_coin returns quietly. If today's aid
        // count has reached the cap, only BankruptcyView is shown. Otherwise aid is requested. For
        // example, with min_coin 1000, coin 200 and cap 3, a count of 3 shows BankruptcyView and a
        // count of 1 sends the request.
        if (UserInfo.coin >= configPoxy.Cfg.User.Bankruptcy.min_coin)
        {
            return;
        }

        if (UserInfo.todayBankruptcyAidCount >= GetMaxBankruptcyAidCount())
        {
            UIView.ShowUI<BankruptcyView>();
            return;
        }

        NetHelper.Instance.Send<BankruptcyRes>(enServerType.Hall, "userBankruptcyAid", null, 
            delegate(BankruptcyRes res)
        {
            // 免费救助
            int num = 1000;      // 默认1000免费救助
            // Only the first result entry's quantity replaces the default; a null or empty result
            // keeps 1000.
            if (res.result != null && res.result.Count > 0)
            {
				num = res.result[0].quantity;
            }

            // The count is raised locally before leftCount is worked out, so with cap 3 and an
            // earlier count of 1 the panel shows 1 left (3 − 2).
            UserInfo.todayBankruptcyAidCount++;

            int leftCount = this.GetMaxBankruptcyAidCount() - UserInfo.todayBankruptcyAidCount;

            // 展示破产救助面板
            KeyValuePair<int, int> data = new KeyValuePair<int, int>(num, leftCount);

            UIView.ShowUI<BankruptcyAidView>(data);

            // Coins granted by the aid are picked up by refetching the important info.
            // SetUserImportantInfo then checks bankruptcy again only if coin went down.
            this.SendMeImportantInfo();
        });
    }

    /// <summary>
    /// The daily aid cap is free_aid_count plus the VIP enBankruptcyAdd effect when vip is above 0.
    /// For example, a base of 2 with a VIP bonus of 1 gives 3. A VIP level of 0 or below uses the
    /// base alone.
    /// </summary>
    public int GetMaxBankruptcyAidCount()
    {
        ConfigProxy configPoxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        int maxCount = configPoxy.Cfg.User.Bankruptcy.free_aid_count;

        // vip破产救助次数增加
        int vipLv = UserInfo.vip;
        if (vipLv > 0)
        {
            VipCfgVo vipCfgVo = configPoxy.Cfg.User.getVipVo(vipLv);
            int num = VipUtil.GetEffectValue(vipCfgVo, enVipBenefit.enBankruptcyAdd);
            maxCount += num;
        }

        return maxCount;
    }

    public void SendUserGet()
    {
        // Replaces the whole UserInfo object, so references to the old object held elsewhere no
        // longer see later updates.
        NetHelper.Instance.Send<UserRes>(enServerType.Hall, "userGet", null,
            delegate (UserRes res3)
            {
                UserInfo = res3.result;
                AppFacade.Instance.SendNotification(NotiConst.VIEW_HALL_UPDATE_INFO);
            });
    }

    public void SendUserUpdateAvatar(AvatarCfgVo vo)
    {
        Debug.Log("----- SendUserUpdateAvatar id : " + vo.id);

        UserUpdateAvatarReq req = new UserUpdateAvatarReq();
        req.avatar = vo.id;
        NetHelper.Instance.Send<UserUpdateAvatarRes>(enServerType.Hall, "userUpdateAvatar", req, delegate (UserUpdateAvatarRes res)
        {
            Debug.Log("----- SendUserUpdateAvatar RES id : " + vo.id);

            // The reply handler goes through the proxy registered with the facade, not through
            // this, and writes avatar only after the server answers.
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            UserResResult userRes = userProxy.UserInfo;
            userRes.avatar = vo.id;

            AppFacade.Instance.SendNotification(NotiConst.VIEW_USER_INFO_UPDATE_AVATAR, vo.id);

            AppFacade.Instance.SendNotification(NotiConst.VIEW_HALL_UPDATE_INFO);
        });
    }

    public void SendUserUpdateTitle(int title)
    {
        Debug.Log("----- SendUserUpdateTitle id : " + title);

        UserUpdateTitleReq req = new UserUpdateTitleReq();
        req.title = title;

        NetHelper.Instance.Send<UserUpdateTitleRes>(enServerType.Hall, "userUpdateTitle", req, delegate (UserUpdateTitleRes res)
        {
            Debug.Log("----- SendUserUpdateTitle Res id : " + title);

            // Same pattern as the avatar update: the local title changes only once the reply
            // arrives, and the notification carries the new id.
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            UserResResult userRes = userProxy.UserInfo;
            userRes.title = title;

            AppFacade.Instance.SendNotification(NotiConst.VIEW_USER_INFO_UPDATE_TITLE, title);

            AppFacade.Instance.SendNotification(NotiConst.VIEW_HALL_UPDATE_INFO);
        });
    }

    public void SendUpdateCounty(CountryResVo vo)
    {
        UserUpdateCountryReq req = new UserUpdateCountryReq();
        req.country = vo.code;

        NetHelper.Instance.Send<UserUpdateCountryRes>(enServerType.Hall, "userUpdateCountry", req, delegate (UserUpdateCountryRes res)
        {
            // The code comes from the captured vo, and the flag notification carries the whole
            // CountryResVo, not just the code.
            UserInfo.country = vo.code;
            AppFacade.Instance.SendNotification(NotiConst.VIEW_USER_INFO_UPDATE_FLAG, vo);
        });
    }

    public void SendUserEnterInviteCode()
    {
        UserEnterInviteCodeReq req = new UserEnterInviteCodeReq();

        req.code = 10;

        NetHelper.Instance.Send<UserEnterInviteCodeRes>(enServerType.Hall, "userEnterInviteCode", req,
            delegate (UserEnterInviteCodeRes res)
            {
            });
    }

    public delegate void UpdateMeDataCallback();
    /// <summary>
    /// Sends the same request as SendMeImportantInfo, but the callback runs after the merge, so it
    /// sees the updated UserInfo.
    /// </summary>
    public void SendMeImportantInfoWithCb(UpdateMeDataCallback callback)
    {
        NetHelper.Instance.Send<UserImportantInfoRes>(enServerType.Hall, "userImportantInfo", null,
            delegate (UserImportantInfoRes res)
            {
                SetUserImportantInfo(res.result);
                callback();
            });
    }

    public void SendMeImportantInfo()
    {
        NetHelper.Instance.Send<UserImportantInfoRes>(enServerType.Hall, "userImportantInfo", null,
            delegate (UserImportantInfoRes res)
            {
                SetUserImportantInfo(res.result);
            });
    }


    public void SendUserProfile(int uid)
    {
        UserProfileReq req = new UserProfileReq();
        req.uid = uid;

        SocketCallBackOne<UserProfileRes> cb = delegate (UserProfileRes res)
        {
        };
        NetHelper.Instance.Send<UserProfileRes>(enServerType.Hall, "userProfile", req, cb);
    }

    /// <summary>
    /// On success, records level as the collected VIP gift and shows the rewards inside the
    /// localized obtain-tips template.
    /// </summary>
    public void SendVipGiftReward(int level)
    {
        VipGiftRewardReq req = new VipGiftRewardReq();
        req.level = level;
        NetHelper.Instance.Send<VipGiftRewardRes>(enServerType.Hall, "userVipGiftCollect", req,
           delegate (VipGiftRewardRes res)
           {
               UserInfo.vipGift = level;
               string content = ItemUtil.GetRewardTips(res.result.reward);
               content = string.Format(StringUtil.GetI18nText("txt_reward_obtain_tips"), content);
               TipsNoticeView.getInstance.ShowTips(content);
           });
    }

    /// <summary>
    /// Returns 0 when the current VIP level has no config entry; otherwise the value comes from
    /// VipUtil.GetEffectValue.
    /// </summary>
    public int GetVipBenfitValue(enVipBenefit benefit)
    {
        int lv = UserInfo.vip;
        var configPoxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        VipCfgVo vo =configPoxy.Cfg.User.getVipVo(lv);
        if(vo == null)
        {
            return 0;
        }
        return VipUtil.GetEffectValue(vo, benefit);
    }

    public bool InDoubleExpCard()
    {
        int now = TimeUtil.GetUtcTime();
        // buff.doubleExp is treated as an end time in GetUtcTime units, and the card counts as
        // active up to and including that instant.
        if (now > UserInfo.buff.doubleExp)
        {
            return false;
        }
        return true;
    }
    #region 月卡相关
    public bool IsInMonthCard()
	{
        int now = TimeUtil.GetUtcTime();
        // Same inclusive end-time test, applied to monthCardEndDateline.
        if (now > UserInfo.monthCardEndDateline)
        {
            return false;
        }
        return true;
	}
	/// <summary>
	/// A collect time at or after now counts as already collected. Otherwise the reward counts as
	/// taken today only when GetCalendarDay reports zero days between now and the last collect.
	/// </summary>
	public bool IsRewardedMonthCardToday()
	{
		int now = TimeUtil.GetUtcTime();

		int lastGetDay = UserInfo.monthCardCollectDateline;
		if (now <= lastGetDay)
		{
			return true;
		}

		int dayDis = TimeUtil.GetCalendarDay(now,lastGetDay);
		return dayDis == 0;
	}
	#endregion
    public void SendUpdateHighLevelAIAuto(bool use)
    {
        UpdateHighLevelAIAutoReq req = new UpdateHighLevelAIAutoReq();
        // The server receives 1 or 0. The local bool changes only in the reply handler, after the
        // tip is shown.
        req.use = use ? 1 : 0;
        NetHelper.Instance.Send<UpdateHighLevelAIAutoRes>(enServerType.Hall, "userUpdateUseHighLevelAiAuto", req,
            delegate (UpdateHighLevelAIAutoRes res)
            {
                string tip = use ? "已激活高階代打" : "已取消高階代打"; 
                TipsNoticeView.getInstance.ShowTips(tip);
                this.UserInfo.useHighLevelAiAuto = use; 
                AppFacade.Instance.SendNotification(NotiConst.VIEW_USER_INFO_SET_DATA); 
            });
    }

    public SdkLoginInfo SdkInfo { get; set; }

    /// <summary>
    /// Relies on touchUser existing, which the constructor guarantees unless SdkInfo is later
    /// replaced.
    /// </summary>
    public bool isGoogleBinded()
    {
        if(this.SdkInfo.touchUser.googleId == string.Empty)
        {
            return false;
        }

        return true;
    }

    #region handle message
    private void OnRecvUserKicked(NetMsg msg)
    {
        // The message payload is not read; any kick push shows the quit message box.
        UIHelper.ShowMsgBoxWithQuit("你的賬號在別的設備登錄了。");
    }

    private void OnAnnouncement(NetMsg msg)
    {
        AnnouncementRes res = JsonUtil.DeserializeJsonToObject<AnnouncementRes>(msg.res.payload);
        
        // Announcements go to the hall view while GameMgr is in the Hall state and to the table
        // view in every other state.
        if (MgrHelper.GameMgr.State == enGameMgrState.Hall)
        {
            AppFacade.Instance.SendNotification(NotiConst.VIEW_HALL_ANNOUNCEMEN, res.message);
        }
        else
        {
            AppFacade.Instance.SendNotification(NotiConst.VIEW_B2_TABLE_ANNOUNCEMEN, res.message);
        }
    }

    #endregion

    #region Net

	/// <summary>
	/// Each handler is registered for both Hall and Game, so the same method serves pushes from
	/// either server type.
	/// </summary>
	void RegisterMessage()
    {
        NetHelper.Instance.Register(enServerType.Hall, "userKicked_s", OnRecvUserKicked);
        NetHelper.Instance.Register(enServerType.Game, "userKicked_s", OnRecvUserKicked);

        NetHelper.Instance.Register(enServerType.Hall, "announcement_s", OnAnnouncement);
        NetHelper.Instance.Register(enServerType.Game, "announcement_s", OnAnnouncement);
    }

    void RemoveMessage()
    {
    }

    #endregion
}
