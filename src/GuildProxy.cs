/*
 * Holds the client's guild state (guild id, guild profile, member, history and join-request lists,
 * the player's guild record and the remaining exchange count) and sends guild actions to the Hall
 * server. Each Send method builds a request, sends it by name through NetHelper, and in the
 * response callback updates these shared properties and posts a named notification so views can
 * redraw. Loading starts from SendUserInfo or OnRecv: a positive gid chains SendInfo and
 * SendHistory, while zero or less only posts the init-view notification. Requests that read the
 * Gid property depend on it being set first, and ClearInfo resets it after leaving or dismissing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildProxy : Proxy, IProxy
{
	/// <summary>
	/// Starts with an empty history list and a RemainExchangeCount of -1, the same value ClearInfo
	/// restores; Members and RequestList stay null until their first response arrives.
	/// </summary>
	public GuildProxy() : base(NAME)
	{
        History = new List<GuildHistoryVo>();
        RemainExchangeCount = -1;
    }

    /// <summary>
    /// Key passed to the base constructor when the proxy is created.
    /// </summary>
    public static string NAME = "GuildProxy";

    /// <summary>
    /// A value of zero or less means the player has no guild, as checked in OnRecv and
    /// SendUserInfo; ClearInfo sets it back to 0.
    /// </summary>
    public int Gid { get; set; }
    public GuildInfoProfile Info { get; set; }
    public List<GuildHistoryVo> History { get; set; }
    public GuildUserInfoResult UserInfoResult { get; set; }
    public List<GuildMemberVo> Members { get; set; }
    public List<GuildRequestVo> RequestList { get; set; }
    /// <summary>
    /// -1 until an exchange response supplies the server's count.
    /// </summary>
    public int RemainExchangeCount { get; set; }

    static SocketCallBackOne<GuildRequestRes> requestCallBack;

    /// <summary>
    /// Applies a guild user info response delivered from outside this class, with the same
    /// branching as the SendUserInfo callback.
    /// </summary>
    public void OnRecv(GuildUserInfoRes res)
    {
		UserInfoResult = res.result;

        // Gid is assigned before SendInfo and SendHistory run, because both copy Gid into their
        // requests.
        Gid = res.result.gid;

        if (res.result.gid > 0)
        {
			if (res.result.gid > 0)
            {
                SendInfo();
                SendHistory();
            }
        }
        else
        {
            AppFacade.Instance.SendNotification("view_social_init_view");
        }
    }

    public void SendUserInfo()
    {
        var req = new GuildUserInfoReq();

		NetHelper.Instance.Send<GuildUserInfoRes>(enServerType.Hall, "guildUserInfo", req, delegate (GuildUserInfoRes res)
		{
            // Stores the record first so views reacting to the following notifications can read
            // it.
            UserInfoResult = res.result;

            Gid = res.result.gid;

            if (Gid > 0)
            {
                SendInfo();
                SendHistory();
            }
            else
            {
                AppFacade.Instance.SendNotification("view_social_init_view");
            }

        });
    }


    /// <summary>
    /// On response, asks UserProxy (when registered) to refresh the player's info, takes the new
    /// gid, then reloads user info, which in turn fetches guild info and history when the gid is
    /// positive; the notification carries the name that was requested.
    /// </summary>
    public void SendCreate(string name)
    {
        var req = new GuildCreateReq();
        req.name = name;

        NetHelper.Instance.Send<GuildCreateRes>(enServerType.Hall, "guildCreate", req, delegate (GuildCreateRes res)
        {
            var proxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;

			if (proxy != null)
			{
				proxy.SendMeImportantInfo();
			}

            Gid = res.result.gid;

            SendUserInfo();

            AppFacade.Instance.SendNotification("view_guild_send_create_res", name);
        });
    }




    /// <summary>
    /// Replaces Info and posts the init-view notification, so the social view rebuilds once the
    /// profile is present.
    /// </summary>
    public void SendInfo()
    {
        var req = new GuildInfoReq();
		req.gid = Gid;

        NetHelper.Instance.Send<GuildInfoRes>(enServerType.Hall, "guildInfo", req, delegate (GuildInfoRes res)
        {
            Info = res.result;

            AppFacade.Instance.SendNotification("view_social_init_view");
        });
    }


    /// <summary>
    /// Replaces Members wholesale; later kick and role changes edit this list in place.
    /// </summary>
    public void SendMembers()
    {
        var req = new GuildMembersReq();
        req.gid = Gid;

        NetHelper.Instance.Send<GuildMembersRes>(enServerType.Hall, "guildMembers", req, delegate (GuildMembersRes res)
        {
            Members = res.result;

            AppFacade.Instance.SendNotification("view_guild_member_set_data");
        });
    }

    public void SendHistory()
    {
        var req = new GuildHistoryReq();
		req.gid = Gid;

        NetHelper.Instance.Send<GuildHistoryRes>(enServerType.Hall, "guildHistory", req, delegate (GuildHistoryRes res)
        {
            History = res.result;

            AppFacade.Instance.SendNotification("view_guild_send_history_res");
        });
    }


    /// <summary>
    /// Results are not stored on the proxy; they go to the view only as the notification body.
    /// </summary>
    public void SendRecommend(string country)
    {
        var req = new GuildRecommendReq();
        req.country = country;

        NetHelper.Instance.Send<GuildRecommendRes>(enServerType.Hall, "guildSearchByCountry", req, delegate (GuildRecommendRes res)
        {
            Debug.LogFormat("Guild SendRecommend country {0}, count:{1}:", country, res.result.Count);
			AppFacade.Instance.SendNotification("view_guild_join_update_list_by_country", res.result);
        });
    }

    public void SendSearchByName(string name)
    {
        var req = new GuildSearchByNameReq();
        req.name = name;

        NetHelper.Instance.Send<GuildSearchByNameRes>(enServerType.Hall, "guildSearchByName", req, delegate (GuildSearchByNameRes res)
        {
            var list = res.result;
            // Pairs the query text with its results so the view can tell which search the list
            // belongs to.
            var kp = new KeyValuePair<string, List<GuildInfoProfile>>(name, list);
            AppFacade.Instance.SendNotification("view_guild_join_update_list_by_name", kp);
        });
    }

    /// <summary>
    /// Uses the gid argument rather than Gid, since the target guild is one the player is applying
    /// to; the response only shows a tip.
    /// </summary>
    public void SendRequest(int gid)
    {
        var req = new GuildRequestReq();
        req.gid = gid;
        NetHelper.Instance.Send<GuildRequestRes>(enServerType.Hall, "guildRequest", req, delegate (GuildRequestRes res)
        {
            TipsNoticeView.getInstance.ShowTips(StringUtil.GetI18nText("txt_guild_join_apply_s"));
        });
    }

    public void SendListRequests()
    {
        Debug.Log("SendListRequests 1");

        var req = new GuildListRequestsReq();
        req.gid = Gid;

        NetHelper.Instance.Send<GuildListRequestsRes>(enServerType.Hall, "guildListRequests", req, delegate (GuildListRequestsRes res)
        {
            RequestList = res.result;

            // The count is posted first for the pending-request tip, then the list view is told to
            // reload from RequestList.
            AppFacade.Instance.SendNotification("view_guild_check_member_tips", RequestList.Count);
            AppFacade.Instance.SendNotification("view_guild_apply_for_SET_data");
        });
    }

    /// <summary>
    /// Expects RequestList to have been filled by SendListRequests before the response arrives,
    /// since the callback walks it.
    /// </summary>
    public void SendAnswerRequest(int gid, int request_id, string answer)
    {
        var req = new GuildAnswerRequestReq();
        req.gid = gid;
        req.id = request_id;
        req.answer = answer;

        NetHelper.Instance.Send<GuildAnswerRequestRes>(enServerType.Hall, "guildAnswerRequest", req, delegate (GuildAnswerRequestRes res)
        {
            // The agree tip is shown for every answer value, including refusals.
            TipsNoticeView.getInstance.ShowTips(StringUtil.GetI18nText("txt_guild_apply_for_agree"));

            // Removes only the first entry whose id matches; breaking right after RemoveAt avoids
            // reading shifted indices.
            for (var i = 0; i < RequestList.Count; i++)
            {
                var guildRequestVo = RequestList[i];

                if (guildRequestVo.id == request_id)
                {
                    RequestList.RemoveAt(i);
                    break;
                }
            }

            AppFacade.Instance.SendNotification("view_guild_check_member_tips", RequestList.Count);
            AppFacade.Instance.SendNotification("view_guild_apply_for_SET_data");

            // Only the exact string "accept" goes on to refresh members and history; any other
            // answer stops after the request list update.
            if (answer != "accept")
            {
                return;
            }

            SendMembers();

            SendHistory();

        });
    }

    /// <summary>
    /// Sends only the country code but forwards the whole country object in the notification.
    /// </summary>
    public void SendUpdateCountry(CountryResVo country)
    {
        var req = new GuildUpdateCountryReq();
        req.gid = Gid;
        req.country = country.code;

        NetHelper.Instance.Send<GuildUpdateCountryRes>(enServerType.Hall, "guildUpdateCountry", req, delegate (GuildUpdateCountryRes res)
        {
			AppFacade.Instance.SendNotification("view_guild_send_update_country_res", country);
        });
    }

    public void SendUpdateIntroduction(string introduction)
    {
        var req = new GuildUpdateIntroductionReq();
        req.gid = Gid;
        req.introduction = introduction;

        NetHelper.Instance.Send<GuildUpdateIntroductionRes>(enServerType.Hall, "guildUpdateIntroduction", req, delegate (GuildUpdateIntroductionRes res)
        {
			AppFacade.Instance.SendNotification("view_guild_send_update_introduction_res", introduction);
        });
    }


    /// <summary>
    /// On success, drops the first member with a matching uid from the local list when it is
    /// loaded, rather than refetching members, then redraws and reloads history.
    /// </summary>
    public void SendKick(string uidUID)
    {
        var req = new GuildKickReq();
        req.gid = Gid;
        req.uid = uidUID;

        NetHelper.Instance.Send<GuildKickRes>(enServerType.Hall, "guildKick", req, delegate (GuildKickRes res)
        {
            TipsNoticeView.getInstance.ShowTips(StringUtil.GetI18nText("txt_guild_member_oper_success"));

            if (Members != null)
            {
                for (var i = 0; i < Members.Count; i++)
                {
                    var guildMemberVo = Members[i];

                    if (guildMemberVo.uid == uidUID)
                    {
                        Members.RemoveAt(i);
                        break;
                    }
                }
            }

            AppFacade.Instance.SendNotification("view_guild_member_set_data");
            SendHistory();
        });
    }

    /// <summary>
    /// The leave notification is posted before ClearInfo, so listeners still see the old Gid and
    /// Info while handling it.
    /// </summary>
    public void SendLeave()
    {
        var req = new GuildLeaveReq();
        req.gid = Gid;

        NetHelper.Instance.Send<GuildLeaveRes>(enServerType.Hall, "guildLeave", req, delegate (GuildLeaveRes res)
        {
            AppFacade.Instance.SendNotification("view_guild_send_leave_res");

            ClearInfo();
        });
    }

    /// <summary>
    /// Changes the role on the matching member object in place, so views holding that object see
    /// the new role.
    /// </summary>
    public void SendChangeRole(int gid, string uidUID, string role)
    {
        var req = new GuildChangeRoleReq();
        req.gid = gid;
        req.uid = uidUID;
        req.role = role;

        NetHelper.Instance.Send<GuildChangeRoleRes>(enServerType.Hall, "guildChangeRole", req, delegate (GuildChangeRoleRes res)
        {
            TipsNoticeView.getInstance.ShowTips(StringUtil.GetI18nText("txt_guild_member_oper_success"));

            if (Members != null)
            {
                for (var i = 0; i < Members.Count; i++)
                {
                    var guildMemberVo = Members[i];

                    if (guildMemberVo.uid == uidUID)
                    {
                        guildMemberVo.role = role;
                        break;
                    }
                }
            }

            AppFacade.Instance.SendNotification("view_guild_member_set_data");
            SendHistory();
        });
    }

    /// <summary>
    /// State is cleared before the close-UI notification, so anything reopened afterwards sees no
    /// guild.
    /// </summary>
    public void SendDismiss(int gid)
    {
        var req = new GuildDismissReq();
        req.gid = gid;

        NetHelper.Instance.Send<GuildDismissRes>(enServerType.Hall, "guildDismiss", req, delegate (GuildDismissRes res)
        {
            ClearInfo();

            AppFacade.Instance.SendNotification("view_guild_close_guild_ui");
			
            var msg = StringUtil.GetI18nText("txt_guild_member_oper_success");
			TipsNoticeView.getInstance.ShowTips(msg);
        });
    }


    /// <summary>
    /// Sends the package from kp.Key and forwards the whole pair in the notification; the callback
    /// then reloads user info and history.
    /// </summary>
    public void SendContribute(KeyValuePair<GuildCfgContributionPackageVo, GuildBaseCfgVo> kp)
    {
        var req = new GuildContributeReq();
        req.gid = Gid;
        req.package = kp.Key.package;
        Debug.LogFormat("SendContribute gid:{0}, package: {1}", Gid, kp.Key.package);

        NetHelper.Instance.Send<GuildContributeRes>(enServerType.Hall, "guildContribute", req, delegate (GuildContributeRes res)
        {
            AppFacade.Instance.SendNotification("view_guild_send_contribute_res", kp);

            SendUserInfo();

            SendHistory();
        });

        // Runs right after the contribute request is sent, without waiting for its response.
        var userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        userProxy.SendMeImportantInfo();
    }

    public void SendExchangeReward()
    {
        var req = new GuildExchangeRewardReq();
        req.gid = Gid;

        NetHelper.Instance.Send<GuildExchangeRewardRes>(enServerType.Hall, "guildExchangeReward", req, delegate (GuildExchangeRewardRes res)
        {
            // Subtracts the spent contribution and floors at zero: 80 owned and 50 spent gives 30,
            // 30 owned and 50 spent gives Max(0, -20) = 0.
            UserInfoResult.contribution = Mathf.Max(0, UserInfoResult.contribution - res.result.contribution);

            var userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            userProxy.SendMeImportantInfo();

            AppFacade.Instance.SendNotification("view_guild_send_exchange_reward_res", res.result);

            // Assigned after the notification, so listeners reading RemainExchangeCount at that
            // moment still see the previous value; the new count is in res.result.
            RemainExchangeCount = res.result.remainExchangeCount;
        });
    }

    /// <summary>
    /// Reloads user info after upgrading, and the notification carries the new level from the
    /// response.
    /// </summary>
    public void SendUpgrade()
    {
        var req = new GuildUpgradeReq();
        req.gid = Gid;

        NetHelper.Instance.Send<GuildUpgradeRes>(enServerType.Hall, "guildUpgrade", req, delegate (GuildUpgradeRes res)
        {
            SendUserInfo();

            AppFacade.Instance.SendNotification("view_guild_send_upgrade_res", res.result.level);
        });
    }

    /// <summary>
    /// Resets only guild identity and the player's guild record; Members, History and RequestList
    /// keep their contents. UserInfoResult gets a fresh object rather than null.
    /// </summary>
    public void ClearInfo()
    {
        Gid = 0;
        Info = null;
        UserInfoResult = new GuildUserInfoResult();
        RemainExchangeCount = -1;
    }

    /// <summary>
    /// Linear search returning the first member with a matching uid, or null when none matches; it
    /// iterates Members directly, so that list needs to have been filled by SendMembers.
    /// </summary>
    public GuildMemberVo GetMember(string uid)
    {
        foreach (var guildMemberVo in Members)
        {
            if (guildMemberVo.uid == uid)
            {
                return guildMemberVo;
            }
        }

        return null;
    }
}
