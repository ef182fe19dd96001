/*
 * Drives the guild contribution popup. On init it builds one row per configured package and shows
 * the guild fund and the user's contribution. A contribute request is passed on to GuildProxy. A
 * contribute response shows a tip and adds this package's gains to the displayed totals. Request
 * and response bodies must both be a KeyValuePair of package and config.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildContributionMediator : Mediator
{
    public new const string NAME = "GuildContributionMediator";

    public GuildContributionMediator(GuildContributionView mainView) : base(GuildContributionMediator.NAME, mainView)
    {
        
    }

    private GuildContributionView View
    {
        get { return (GuildContributionView)this.ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_guild_contribute_init");
        list.Add("view_guild_send_contribute_req");
        list.Add("view_guild_send_contribute_res");
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_guild_contribute_init":
                {
                    SetValue_InitView();
                    break;
                }
            case "view_guild_send_contribute_req":
                {
                    // Unboxing needs the body to be exactly
                    // KeyValuePair<GuildCfgContributionPackageVo, GuildBaseCfgVo>; any other body
                    // type throws InvalidCastException.
                    SendContribution((KeyValuePair<GuildCfgContributionPackageVo, GuildBaseCfgVo>)noti.Body);
                    break;
                }
            case "view_guild_send_contribute_res":
                {
                    SendContributionRes((KeyValuePair<GuildCfgContributionPackageVo, GuildBaseCfgVo>)noti.Body);
                    break;
                }
        }
    }

    private void SetValue_InitView()
    {
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (configProxy != null)
        {
            View.SetValue_InitView(configProxy.Cfg.Guild);
            // Zero increments show the totals cached in GuildProxy as they are.
            SetValue_Info(0, 0);
        }
    }

    private void SendContribution(KeyValuePair<GuildCfgContributionPackageVo, GuildBaseCfgVo> kp)
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (guildProxy != null)
        {
            guildProxy.SendContribute(kp);
        }
    }

    /// <summary>
    /// The tip and the displayed totals both use values computed from the same package and config
    /// pair, so they match.
    /// </summary>
    void SendContributionRes(KeyValuePair<GuildCfgContributionPackageVo, GuildBaseCfgVo> kp)
    {
        int contributionValue = SocialUtil.GetContributionValue(kp.Key, kp.Value);
        int contributionGuildCoin = SocialUtil.GetContributionGuildCoin(kp.Key, kp.Value);
        string msg = string.Format("贡献<color=#64f217>{0}</color>金币， ", kp.Key.quantity);
        msg += string.Format("公会资金  <color=#64f217>+{0}</color>， ", contributionGuildCoin);
        msg += string.Format("贡献值  <color=#64f217>+{0}</color> ！", contributionValue);
        TipsNoticeView.getInstance.ShowTips(msg);
        SetValue_Info(contributionGuildCoin, contributionValue);
    }

    /// <summary>
    /// Adds the given gains to the values cached in the proxy for display only; for example, a
    /// guildCoin of 1000 plus 50 shows 1050 against the upgrade_gc of the guild's current level.
    /// </summary>
    void SetValue_Info(int addGuildCoin, int addContribution)
    {
        GuildProxy guildProxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (guildProxy != null && configProxy != null)
        {
            int curGuildCoin = guildProxy.Info.guildCoin + addGuildCoin;
            // The bar's maximum is the upgrade cost of the current level, taken from the level
            // config.
            int maxGuildCoin = configProxy.Cfg.Guild.GetLevelVo(guildProxy.Info.level).upgrade_gc;
            int myContribution = guildProxy.UserInfoResult.totalContribution + addContribution;
            View.SetValue_MoneyDeclaration(curGuildCoin, maxGuildCoin, myContribution);
        }
    }
}
