/*
 * PureMVC mediator for the results view, reacting to two notifications. The init notification
 * carries the player list. Each player goes to the row for their seat relative to the local seat,
 * and a celebration effect plays when the local player's coin total is above the table's lowest.
 * The gift notification sends the chosen gift to its target through B2TableProxy, then hides the
 * view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AllResultMediator : Mediator, IMediator
{
    public const string NAME = "AllResultMediator";
    
    public AllResultMediator(AllResultView mainView) : base(NAME, mainView)
    {

    }

    private AllResultView View
    {
        get { return (AllResultView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        // These names must match what the view sends; AllResultView.Active sends the init one.
        list.Add("view_b2_table_all_result_init");
        list.Add("view_b2_table_gift_use");
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_b2_table_all_result_init":
                // A body that is not a List<AllMovePlayer> becomes null here, and the foreach in
                // InitData then throws.
                InitData(noti.Body as List<AllMovePlayer>);
                break;
            case "view_b2_table_gift_use":
                // The body must be exactly this KeyValuePair, because unboxing any other body
                // throws.
                GiveGift((KeyValuePair<TablePlayerInfo, GiftCfgVo>)noti.Body);
                break;
        }
    }

    void InitData(List<AllMovePlayer> players)
    {
        ConfigProxy cfgProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        // The whole setup is skipped when ConfigProxy is not registered.
        if(cfgProxy != null)
        {
            // These sentinel start values are replaced by the first real totals. For example, me
            // +50 and others -20, -10, -20 gives min -20, and 50 > -20 shows the effect. When all
            // totals are 0, or the local player is lowest, it does not show. Without a Me seat,
            // firstCoin stays at its sentinel and nothing shows.
            int minCoin = 9999999;
            int firstCoin = -9999999;
            foreach (AllMovePlayer move in players)
            {
                enTableSite site = B2TableUtil.GetPlaySiteById(MgrHelper.TabelMgr.Site, move.player);
                View.SetData(site, move);
                if(site == enTableSite.Me)
                {
                    firstCoin = move.accumulateCoin;
                }
                if(minCoin > move.accumulateCoin)
                {
                    minCoin = move.accumulateCoin;
                }
            }

            if(firstCoin > minCoin)
            {
                View.SetWinEffect();
            }
        }
    }


	void GiveGift(KeyValuePair<TablePlayerInfo, GiftCfgVo> kv)
    {
        B2TableProxy proxy = AppFacade.Instance.RetrieveProxy(B2TableProxy.NAME) as B2TableProxy;
        if(proxy != null)
        {
            proxy.SendGift(kv.Key.player, kv.Value.id);
        }

		// The view is hidden even when B2TableProxy is missing and no gift was sent.
		View.Hide();
	}
}
