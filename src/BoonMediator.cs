/*
 * Turns Boon notifications into updates of BoonView or into requests sent through BoonProxy.
 * SetData refreshes the sign-in, login and online items from SignInProxy, BoonProxy and
 * ConfigProxy. Each proxy is fetched by name on every call. The reward notifications forward
 * straight to the proxy's send methods, and the CD key arrives as the notification body.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;

public class BoonMediator : Mediator
{
    public new const string NAME = "BoonMediator";

    public BoonMediator(BoonView mainView) : base(NAME, mainView)
    {
    }

    // Type casted view component.
    BoonView View
    {
        get { return (BoonView)ViewComponent; }
    }

    // Called when the Mediator is registered.
    public override void OnRegister()
    {
        base.OnRegister();
    }

    // List all notifications that Mediator is interested in.
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(ViewComponentNotify.Boon.SetData);
        list.Add(ViewComponentNotify.Boon.RewardLogin);
        list.Add(ViewComponentNotify.Boon.RewardOnline);
        list.Add(ViewComponentNotify.Boon.RewardCDKey);
        list.Add(ViewComponentNotify.Boon.SetData_Login);
        list.Add(ViewComponentNotify.Boon.SetData_Online);
        list.Add(ViewComponentNotify.Boon.SetData_CDKey);
        list.Add(ViewComponentNotify.Boon.SetData_Sign);
        return list;
    }

    // Handle all notifications this Mediator is interested in.
    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case ViewComponentNotify.Boon.SetData:
                SetData();
                break;
            case ViewComponentNotify.Boon.SetData_Sign:
                SetData_Sign();
                break;
            case ViewComponentNotify.Boon.SetData_Login:
                SetData_Login();
                break;
            case ViewComponentNotify.Boon.SetData_Online:
                SetData_Online();
                break;
            case ViewComponentNotify.Boon.RewardLogin:
                RewardLogin();
                break;
            case ViewComponentNotify.Boon.RewardOnline:
                RewardOnline();
                break;
            case ViewComponentNotify.Boon.RewardCDKey:
                // The body is cast directly, so a body that is not a string throws
                // InvalidCastException.
                RewardCDKey((string)noti.Body);
                break;
        }
    }

    private void SetData()
    {
        // Each part is refreshed on its own, so a notification can also update a single item.
        SetData_Sign();
        SetData_Login();
        SetData_Online();
    }

    private void SetData_Sign()
    {
        SignInProxy signProxy = AppFacade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
       

        bool canSign = false;
        // If SignInProxy is not registered, canSign stays false and the sign-in item is shown as
        // not signable.
        if (signProxy != null)
        {
            canSign = !signProxy.Info.signed;
        }
        View.SetItem_Sign(canSign);

    }

    private void RewardMonthCard(bool bActive)
    {
        // With an active month card, the daily reward is requested right away; otherwise the
        // player gets a dialog.
        if (bActive)
        {
            var boonProxy = AppFacade.Instance.RetrieveProxy(BoonProxy.NAME) as BoonProxy;
            boonProxy.SendMonthCardReward();
        }
        else
        {
            MessageBoxTitleCallback data = new MessageBoxTitleCallback();
            int num = ItemUtil.GetNum(ItemConst.MonthCard);
            // Owning at least one month card item means the dialog offers to use it; with zero, it
            // points to the store.
            if (num > 0)
            {
                data.title = StringUtil.GetI18nText("txt_boom_monthcard_tips_title");
                data.content = StringUtil.GetI18nText("txt_boom_monthcard_tips_con");
                // The left button does nothing here.
                data.leftBtnCb = delegate ()
                {
                };
                data.rightBtnCb = delegate ()
                {
                    var itemProxy = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
                    // After using the card, a ProtocolUserRes request fetches user data, and
                    // protocol.Recv handles the reply.
                    itemProxy.SendItemUse(ItemConst.MonthCard, 1);
                    ProtocolUserRes protocol = new ProtocolUserRes();
                    NetHelper.Instance.Send<string>(enServerType.Hall, protocol.GetAction(), protocol.GetPayLoad(), delegate (string msg)
                    {
                        protocol.Recv(msg);
                    });
                };
                UIView.ShowUI<MessageBoxViewWithTitle>(data);
            }
            else
            {
                data.title = StringUtil.GetI18nText("txt_boom_monthcard_tips_title");
                data.content = StringUtil.GetI18nText("txt_boom_monthcard_tips_con2");
                data.leftBtnCb = delegate ()
                {
                };
                data.rightBtnCb = delegate ()
                {
                    // Opens the store on the purchase tab and hides the boon view.
                    UIView.ShowUI<StoreView>(StoreTab.Purchase);
                    View.Hide();
                };
                UIView.ShowUI<MessageBoxViewWithTitle>(data);
            }
        }
    }

    private void SetData_Login()
    {
        BoonProxy boonProxy = AppFacade.Instance.RetrieveProxy(BoonProxy.NAME) as BoonProxy;
        LoginInfoResult loginInfo = boonProxy.GetLoginRewardInfo();
        // If no login info is stored yet, the login item keeps whatever it showed before.
        if (loginInfo == null)
        {
            return;
        }
        // The offset is subtracted before conversion. For example, startDateline 100000 with
        // offset 28800 passes 71200 to GetLocalDateTimeFromUtc.
        var nexStartTime = TimeUtil.GetLocalDateTimeFromUtc(loginInfo.nextReward.startDateline - loginInfo.userTimeZoneOffset);
        var nexEndTime = TimeUtil.GetLocalDateTimeFromUtc(loginInfo.nextReward.endDateline - loginInfo.userTimeZoneOffset);
        bool canReware = boonProxy.IsRewardableLogin();
        View.SetItem_Login(canReware, nexStartTime, nexEndTime);
    }

    private void RewardLogin()
    {
        BoonProxy boonProxy = AppFacade.Instance.RetrieveProxy(BoonProxy.NAME) as BoonProxy;
        boonProxy.SendLoginReward();
    }

    private void SetData_Online()
    {
        ConfigProxy cfgProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        OnlineRewardBaseCfgVo onlineCfg = cfgProxy.Cfg.online_reward;
        BoonProxy boonProxy = AppFacade.Instance.RetrieveProxy(BoonProxy.NAME) as BoonProxy;
        int curLevel = boonProxy.GetCurOnlineRewardLevel();
        int lastRewardTime = boonProxy.GetLastOnlineRewardTime();
        int downTime = 0;
        int cfgMaxTime = 1;

        bool bNoBox = false;
        List<RewardCfgVo> vRewards = null;
        // At or past max_level there is no box: the countdown is 0, there are no rewards, and the
        // max time is kept at 1.
        if (curLevel >= onlineCfg.max_level)
        {
            bNoBox = true;
            downTime = 0;
            cfgMaxTime = 1;
            vRewards = null;
        }
        else
        {
            OnlineRewardCfgVo vo = onlineCfg.GetLevelVo(curLevel);
            // A level with no config entry is logged, and the method returns without updating the
            // view.
            if(vo == null)
            {
                Debug.LogFormat("Online Reward Error, invalid reward level = {0}", curLevel);
                return;
            }

            vRewards = vo.reward;
            bNoBox = false;
            // Remaining seconds equal the level's time minus the time elapsed since the last
            // reward, floored at 0. For example, time 300, last reward 1000 and now 1100 gives
            // 200; at now 1400, the result of -100 is clamped to 0.
            downTime = Mathf.Max(0, vo.time - (TimeUtil.GetUtcTime() - lastRewardTime));
            cfgMaxTime = vo.time;
        }

        View.SetItem_Online(downTime, cfgMaxTime, bNoBox, vRewards);
    }

    private void RewardOnline()
    {
        BoonProxy boonProxy = AppFacade.Instance.RetrieveProxy(BoonProxy.NAME) as BoonProxy;
        boonProxy.SendOnlineReward();
    }

    private void RewardCDKey(string cdkey)
    {
        BoonProxy boonProxy = AppFacade.Instance.RetrieveProxy(BoonProxy.NAME) as BoonProxy;
        // The code string is passed to the proxy unchanged.
        boonProxy.SendCDKeyReward(cdkey);
    }
}
