/*
 * Feeds the month card popup and acts on its button. When the view asks for data, this reads the
 * reward config and the user's month card state. It works out whether the card is running, whether
 * today's reward is still unclaimed and how many days remain, then hands these to the view. The
 * button notification carries the active flag back here to choose between claiming and opening the
 * store.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class MonthCardMediator : Mediator, IMediator
{
    public new const string NAME = "MonthCardMediator";

    public MonthCardMediator(MonthCardView mainView)
        : base(NAME, mainView)
    {

    }

    //视图组件
    private MonthCardView View
    {
        get { return (MonthCardView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {

        IList<string> list = new List<string>();

        list.Add("view_month_card_set_data");
        list.Add("view_month_card_reward_month_card");

        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_month_card_set_data":
                {
                    SetData();
                }
                break;
            case "view_month_card_reward_month_card":
                {
                    // The body must be a boxed bool, which the view sends as its active flag; any
                    // other type throws on the cast.
                    bool bActive = (bool)noti.Body;
                    RewardMonthCard(bActive);
                }
                break;
        }
    }

    private void SetData()
    {
        SetData_MonthCard();
    }

    private void SetData_MonthCard()
    {
        var configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        var user = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        int time = TimeUtil.GetUtcTime();

        bool active = false;
        bool unget = true;
        int day = 0;
        List <RewardCfgVo> list = configProxy.Cfg.User.Month_card.reward;

        int end = user.UserInfo.monthCardEndDateline;
        int collect = user.UserInfo.monthCardCollectDateline;
        // Without a running card the view gets inactive, unclaimed and zero days, which makes it
        // show the purchase description.
        if (!user.IsInMonthCard())
        {
            active = false;
            unget = true;
            day = 0;
            View.SetItem_MonthCard(active, unget, day, list);
            return;
        }

        active = true;
        // Days left come from the card's end timestamp measured against the current UTC time.
        day = TimeUtil.GetCalendarDay(end, time);
        unget = !user.IsRewardedMonthCardToday();
        View.SetItem_MonthCard(active, unget, day, list);
    }


    private void RewardMonthCard(bool bActive)
    {
        // An active card claims today's reward through BoonProxy; an inactive one opens the
        // store's purchase tab and closes this popup.
        if (bActive)
        {
            var boon = AppFacade.Instance.RetrieveProxy(BoonProxy.NAME) as BoonProxy;
            boon.SendMonthCardReward();
        }
        else
        {
            UIView.ShowUI<StoreView>(StoreTab.Purchase);
            View.Hide();
        }
    }
}
