/*
 * Drives the VIP center view and answers five notifications. It refreshes the header and benefit
 * list from UserProxy and ConfigProxy, opens the store's purchase tab, shows help text, forwards a
 * gift claim to UserProxy, and rebuilds the benefit rows for a chosen level. When there is no
 * config for the next level, the current level's config is used instead.
 */
using System.Collections.Generic;
using PureMVC.Patterns;


public class VipMediator : Mediator
{
    #region Fields
    public const string NAME = "VipMediator";

    #endregion

    #region Constructors and destructors

    public VipMediator(VipView mainView) : base(NAME, mainView)
    {
    }

    #endregion

    #region Private properties

    VipView View
    {
        get
        {
            return (VipView)ViewComponent;
        }
    }
    #endregion

    #region Public methods

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(NotiConst.VIEW_VIP_UPDATE_CENTER);
        list.Add(NotiConst.VIEW_VIP_RECHARGE);
        list.Add(NotiConst.VIEW_VIP_HELP);
        list.Add(NotiConst.VIEW_VIP_SEND_GIFT);
        list.Add(NotiConst.VIEW_VIP_BENEFIT_LV);
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification noti)
    {
        switch (noti.Name)
        {
            case NotiConst.VIEW_VIP_UPDATE_CENTER:
                SetVipCenterInfo();
                break;
            case NotiConst.VIEW_VIP_RECHARGE:
                OpenRechargeUI();
                break;
            case NotiConst.VIEW_VIP_HELP:
                OpenVipHelpUI();
                break;
            case NotiConst.VIEW_VIP_SEND_GIFT:
                SendVipGiftReward((int)noti.Body);
                break;
            case NotiConst.VIEW_VIP_BENEFIT_LV:
                SetVipBenefitItem((int)noti.Body);
                break;

        }
    }
    #endregion

    #region Private methods

    void SetVipCenterInfo()
    {
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        UserResResult userRes = userProxy.UserInfo;
        int vipLv = userRes.vip;
        int totalRechargeCoin = userRes.totalPurchaseGem;
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        VipCfgVo nextVipLv = configProxy.Cfg.User.getVipVo(vipLv + 1);
        VipCfgVo currVo = configProxy.Cfg.User.getVipVo(vipLv);
        // At the top level there is no vipLv+1 entry, so gem_need shows the current level's
        // requirement.
        if (nextVipLv == null)
        {
            nextVipLv = currVo;
        }

        View.SetName(userRes.name);
        View.SetVipInfo(vipLv, totalRechargeCoin, nextVipLv.gem_need);

        // Level 0 and below are displayed with level 1's benefit list.
        if (vipLv <= 0)
        {
            vipLv = 1;
        }
        SetVipBenefitItem(vipLv);
    }

    void SetVipBenefitItem(int vipLv)
    {
        bool isMax = false;
        // next
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        VipCfgVo nextVipLv = configProxy.Cfg.User.getVipVo(vipLv + 1);
        VipCfgVo currVo = configProxy.Cfg.User.getVipVo(vipLv);
        // isMax is true only when no config exists for vipLv+1.
        if (nextVipLv == null)
        {
            nextVipLv = currVo;
            isMax = true;
        }

        View.SetBenefitInfo(vipLv, isMax);
        // The rows follow this fixed order, and each call passes ten benefits to View.CreateItem.
        enVipBenefit[] vipBenefits = new enVipBenefit[] {enVipBenefit.enGiftReward,enVipBenefit.enFriendNum,enVipBenefit.enPrerogativeStore,enVipBenefit.enGuildCreateFree,enVipBenefit.enGemExtraRate,enVipBenefit.enGuildDonateGem,enVipBenefit.enSignRewardDouble,enVipBenefit.enBankruptcyAdd,enVipBenefit.enOnlineRewardRate,enVipBenefit.enStoreDiscount};
        foreach (var ben in vipBenefits)
        {
            bool isActive = VipUtil.IsEffect(currVo, ben);
            int show_vipLv = vipLv;
            // A benefit not yet in effect is described with the config of the lowest level that
            // grants it. For example, at level 2, a benefit that starts at level 5 shows level 5's
            // value.
            if (!isActive)
            {
                show_vipLv = VipUtil.GetVipMinLevel(ben);
            }
            string name = VipUtil.GetName(ben);
            var icon = VipUtil.GetIcon(ben);
            string desc = VipUtil.GetBenefitDesc(configProxy.Cfg.User.getVipVo(show_vipLv), ben);
            View.CreateItem(ben, icon, name, desc, isActive);
        }
    }

    void OpenRechargeUI()
    {
        UIView.ShowUI<StoreView>(StoreTab.Purchase);
        // The VIP view hides once the store has been asked to open on its purchase tab.
        View.Hide();
    }

    void OpenVipHelpUI()
    {
        Dictionary<int, VipHelpCfgVo> dic = VipUtil.GetHelpDesc();
        View.OpenHelpUI(dic);
    }

    void SendVipGiftReward(int vipLevel)
    {
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        userProxy.SendVipGiftReward(vipLevel);
    }
    #endregion
}
