/*
 * Links RankView with the data cached in RankProxy through three notifications. A tab toggle posts
 * VIEW_RANK_TAB_ON, which rebuilds the view for that tab. Each server reply posts
 * VIEW_RANK_UPDATE_CURRANK with its own tab, which rebuilds only when that tab is on screen.
 * VIEW_RANK_REFRESH_DATA starts the network requests. Rebuilding always reads the proxy cache, so
 * switching tabs needs no new request.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankMediator : Mediator, IMediator
{
    public const string NAME = "RankMediator";
    public RankMediator(RankView mainView) : base(NAME, mainView)
    {

    }

    RankView View
    {
        get
        {
            return (RankView)ViewComponent;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notificationInterests = new List<string>();
        notificationInterests.Add(Notify.VIEW_RANK_UPDATE_CURRANK);
        notificationInterests.Add(Notify.VIEW_RANK_TAB_ON);
        notificationInterests.Add(Notify.VIEW_RANK_REFRESH_DATA);
        return notificationInterests;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case Notify.VIEW_RANK_UPDATE_CURRANK:
                {
                    //更新某个排行榜tab
                    enRankTab tab = (enRankTab)noti.Body;
                    // Replies arrive for all four tabs. Only the reply for the tab now on screen
                    // rebuilds; the others stay cached until the user switches to them.
                    if(tab == View.RankTab)
                    {
                        UpdateCurRank();
                    }
                    break;
                }
            case Notify.VIEW_RANK_TAB_ON:
                {
                    //切换排行榜种类
                    enRankTab tab = (enRankTab)noti.Body;
                    // The Create* methods on the view set View.RankTab themselves, so the current
                    // tab changes only when a list is actually built.
                    UpdataRank(tab);
                    break;
                }
            case Notify.VIEW_RANK_REFRESH_DATA:
                {
                    //发送请求排行榜
                    RefreshRankData();
                    break;
                }
        }
    }

    /// <summary>
    /// 刷新当前排行榜所有子项（目前场景内只1个排行榜）
    /// </summary>
    void UpdateCurRank()
    {
        enRankTab tab = View.RankTab;
        UpdataRank(tab);
    }

    /// <summary>
    /// 刷新排行榜所有子项
    /// </summary>
    /// <param name="tab"></param>
    void UpdataRank(enRankTab tab)
    {
        RankProxy rankProxy =
            (RankProxy)AppFacade.Instance.RetrieveProxy(RankProxy.NAME);
        // The guild list is handed over even when it is empty.
        if(tab == enRankTab.enRankTab_Guild)
        {
            List<RankGuildVo> list = rankProxy.GetGuildRanks();
            View.CreateGuildItem(list, tab);
        }
        else
        {
            List<RankRoleVo> list = rankProxy.GetRanks(tab);
            // A null player list means no reply has been stored yet for that tab. The rebuild is
            // skipped, so the view keeps the previous tab's content and its RankTab.
            if(null != list)
            {
                View.CreatePlayerItem(list, tab);
            }
        }
    }

    void RefreshRankData()
    {
        RankProxy rankProxy =
            (RankProxy)AppFacade.Instance.RetrieveProxy(RankProxy.NAME);
        rankProxy.SendRankList();
    }
}
