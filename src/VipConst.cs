/*
 * Two VIP view helpers. VipConst turns a benefit record into a display line, and VipGiftMediator
 * fills the VIP gift popup. The mediator listens only for VIEW_VIP_GIFT_INIT, whose body is a VIP
 * level; it looks up that level's config and passes its reward list to the view.
 */
using System.Collections.Generic;
using PureMVC.Patterns;


public class VipConst
{
    public VipConst()
    {
    }

    /// <summary>
    /// vo.id is cast to enVipBenefit. Only enFriendNum (with its value appended) and
    /// enPrerogativeStore get text, and every other benefit returns an empty string.
    /// </summary>
    public static string GetDesc(VipBenefitVo vo)
    {
        enVipBenefit benefit = (enVipBenefit)vo.id;
        if (benefit == enVipBenefit.enFriendNum)
        {
            return "好友上限增加" + vo.value;
        }
        if (benefit == enVipBenefit.enPrerogativeStore)
        {
            return "特權商店開放";
        }
        return string.Empty;
    }
}

public class VipGiftMediator : Mediator
{
    #region Fields
    public const string NAME = "VipGiftMediator";

    #endregion

    #region Constructors and destructors

    public VipGiftMediator(VipGiftView mainView) : base(NAME, mainView)
    {
    }

    #endregion

    #region Private properties

    VipGiftView View
    {
        get
        {
            return (VipGiftView)ViewComponent;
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
        list.Add(NotiConst.VIEW_VIP_GIFT_INIT);
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification noti)
    {
        switch (noti.Name)
        {
            case NotiConst.VIEW_VIP_GIFT_INIT:
                SetData((int)noti.Body);
                break;
        }
    }
    #endregion

    #region Private methods

    /// <summary>
    /// The level must have a config entry, since vo.reward is read without a check.
    /// </summary>
    void SetData(int vipLv)
    {
        int lv = vipLv;
        var configPoxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        VipCfgVo vo = configPoxy.Cfg.User.getVipVo(lv);
        View.OpenVipGiftReward(lv, vo.reward);
    }
    #endregion
}
