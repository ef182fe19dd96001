/*
 * Routes store notifications between the store view and the data proxies. HandleNotification maps
 * each subscribed name to a handler. Init loads store data, sets the VIP level and top currency,
 * selects the requested tab and fills only that tab's list. Gem buys and IAP starts are forwarded
 * to StoreProxy. A buy result shows a reward tip, refreshes currency and price colours, and plays
 * the buy effect on the entry whose id is the result's key. The proxies are fetched from the
 * facade on each call rather than cached.
 */
using System.Collections.Generic;
using UnityEngine;
public class StoreMediator : Mediator, IMediator {
    public const string NAME = "StoreMediator";
    public StoreMediator(StoreView mainView) : base(NAME, mainView) { }

    /// <summary>
    /// Casts the view component passed to the constructor; the mediator works only with a
    /// StoreView.
    /// </summary>
    private StoreView View { get { return (StoreView)ViewComponent; } }

    public override void OnRegister() {
        base.OnRegister();
    }

    /// <summary>
    /// Each name here must match a case in HandleNotification exactly as spelled, since names are
    /// compared as plain strings.
    /// </summary>
    public override IList<string> ListNotificationInterests() {
        IList<string> list = new List<string>();
        list.Add("view_store_init");
        list.Add("view_store_buy");
        list.Add("view_store_buy_res");
        list.Add("view_store_update_prochase_list");
        list.Add("view_store_update_common_list");
        list.Add("view_store_update_vip_list");
        list.Add("view_store_open_activity_view");
        list.Add("view_store_purchast");
        list.Add("view_update_coin_gen");
        return list;
    }

    public override void HandleNotification(INotification noti) {
        switch (noti.Name) {
            case "view_store_init":
                // Each handler casts Body to the type it expects, so a sender must post that exact
                // type. The IAP case uses as instead, and passes null on a mismatch.
                InitView((StoreTab)noti.Body);
                break;
            case "view_store_buy":
                SendBuy((StoreCfgVo)noti.Body);
                break;
            case "view_store_buy_res":
                // Body is unboxed as KeyValuePair<int, StoreBuyResult>: the key picks the card for
                // the buy effect, and the value holds the rewards.
                SendBuyRes((KeyValuePair<int, StoreBuyResult>)noti.Body);
                break;
            case "view_store_update_prochase_list":
                UpdateProductList();
                break;
            case "view_store_update_common_list":
                UpdateCommonList();
                break;
            case "view_store_update_vip_list":
                UpdateVipList();
                break;
            case "view_store_open_activity_view":
                OnOpenStoreActivityView();
                break;
            case "view_store_purchast":
                OnsPurchaseStart(noti.Body as ProductCfgVo);  //IAP购买
                break;
            case "view_update_coin_gen":
                OnUpdateCoinGem();
                break;
            default:
                break;
        }
    }


    private void InitView(StoreTab tab) {
        StoreProxy storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        // Proxy data is initialised before any list is drawn, so the tab refresh below reads the
        // data InitData prepared.
        if (storeProxy != null) {
            storeProxy.InitData();
        }

        //VIP
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (userProxy != null) {
            // The user's VIP level sets up the view before the tab is selected.
            View.SetValue_InitView(userProxy.UserInfo.vip);
        }

        SetTopCurrency();

        Debug.Log("---------------- StoreTab " + tab);

        // The tab is selected before its list is filled. Vip and Purchase have their own lists,
        // and any other tab shows the common list.
        View.SelectTog(tab);

        if (tab == StoreTab.Vip) {
            UpdateVipList();
        } else if (tab == StoreTab.Purchase) {
            UpdateProductList();
        } else {
            UpdateCommonList();
        }
    }

    private void SendBuy(StoreCfgVo vo) {
        StoreProxy storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        // Forwards the gem buy for this store entry to StoreProxy.
        storeProxy.SendBuy(vo);
    }

    private void OnsPurchaseStart(ProductCfgVo vo)
    {
        StoreProxy storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        if(storeProxy!=null)
        {
            // Starts an IAP purchase through the proxy with the product config; vo is null when
            // the body wasn't a ProductCfgVo.
            storeProxy.SendPurchaseStart(vo);
        }
    }

    private void SendBuyRes(KeyValuePair<int, StoreBuyResult> kvl) {
        List<RewardVo> product = kvl.Value.product;

        // Rewards are converted to config form to build the tip text, and the success message is
        // appended to it.
        string strReward = ItemUtil.GetRewardTips(ObjectUtil.RewardVo2RewardCfgVo(product));
        strReward += "，购买成功 !";
        TipsNoticeView.getInstance.ShowTips(strReward);

        //更新钻石显示
        SetTopCurrency();
        //更新价格颜色
        UserProxy up = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        // Passes the player's current gem count to the view so item prices can be recoloured after
        // the purchase.
        var gem = up.UserInfo.gem;
        View.UpdateItemPriceColor(gem);

        //酷炫效果
        var id = kvl.Key;
        // The result key identifies which item card plays the buy effect.
        View.ShowBuyEffect(id);
    }

    private void UpdateProductList() {
        StoreProxy storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        if (storeProxy != null) {
            View.UpdateProductList(storeProxy.Product);
        }
    }

    private void UpdateCommonList() {
        StoreProxy storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        if (storeProxy != null) {
            View.UpdateCommonList(storeProxy.Common);
        }
    }

    private void UpdateVipList() {
        StoreProxy storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        if (storeProxy != null) {
            View.UpdateVipList(storeProxy.Vip);
        }
    }

    /// <summary>
    /// The post-buy currency refresh and the coin/gem update notification both go through
    /// UIUtil.UpdateTopCurrency with this view.
    /// </summary>
    private void SetTopCurrency() {
        UIUtil.UpdateTopCurrency(View);
    }

    private void OnUpdateCoinGem() {
        UIUtil.UpdateTopCurrency(View);
    }

    private void OnOpenStoreActivityView()
    {
        // Opens the activity pop-up; its Active method then requests the activity data itself.
        UIView.ShowUI<StoreActivityView>();
    }
}
