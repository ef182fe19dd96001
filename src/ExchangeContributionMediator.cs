/*
 * Drives the guild contribution-exchange popup. On the view's init notification it works out how
 * many exchanges remain and pushes the contribution, remaining count, per-level maximum and join
 * time into the view. On the exchange-reward result it shows the reward as a tip and redraws with
 * the count that result carries. InitView and ExchangeRes both end in UpdateView, which reads the
 * guild level config and the player's guild record from GuildProxy and ConfigProxy each time, so
 * those proxies must already hold guild info when either notification arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExchangeContributionMediator : Mediator
{
    public new const string NAME = "ExchangeContributionMediator";

	public ExchangeContributionMediator(ExchangeContributionView mainView): base(NAME, mainView)
	{
	}

	private ExchangeContributionView View
	{
		get
		{
			return ViewComponent as ExchangeContributionView;
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

    public override IList<string> ListNotificationInterests()
	{
        IList<string> list = new List<string>();
        list.Add("VIEW_GUILD_CHANGE_CONTRIBUTE_INIT");
        list.Add("view_guild_send_exchange_reward_res");
        return list;
	}

	public override void HandleNotification(INotification noti)
	{
       switch (noti.Name)
		{
            case "VIEW_GUILD_CHANGE_CONTRIBUTE_INIT":
                InitView();
                break;
            case "view_guild_send_exchange_reward_res":
                ExchangeRes(noti.Body as GuildExchangeRewardResult);
                break;
		}
	}

    void InitView()
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        GuildLevelCfgVo guildLvCfg = configProxy.Cfg.Guild.GetLevelVo(guildProxy.Info.level);
        // The fallback count is the level's maximum minus exchanges already used, floored at zero;
        // a non-negative RemainExchangeCount on the proxy replaces it. For example, max 5 and 2
        // used give 3, which stays 3 if the proxy holds -1 but becomes 4 if it holds 4.
        int remainExchangeCount = guildLvCfg.max_exchange_reward - guildProxy.UserInfoResult.exchangeCount;
        remainExchangeCount = (remainExchangeCount < 0) ? 0 : remainExchangeCount;
        int remainChance = guildProxy.RemainExchangeCount;
        remainExchangeCount = (remainChance >= 0) ? remainChance : remainExchangeCount;
        UpdateView(remainExchangeCount);
    }

    void ExchangeRes(GuildExchangeRewardResult result)
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        string tips = "獲得 " + ItemUtil.GetRewardTips(result.reward);
        TipsNoticeView.getInstance.ShowTips(tips);
        // Redraws with the remaining count from the server result instead of recomputing it from
        // the proxy.
        UpdateView(result.remainExchangeCount);
    }

    void UpdateView(int remainExchangeCount)
    {
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        GuildLevelCfgVo guildLvCfg = configProxy.Cfg.Guild.GetLevelVo(guildProxy.Info.level);
        int maxTimes  = guildLvCfg.max_exchange_reward;
        int myContribution = guildProxy.UserInfoResult.contribution;
        int dateline = guildProxy.UserInfoResult.joinDateline;
        View.IntiView(myContribution, remainExchangeCount, maxTimes, dateline);
    }
}
