/*
 * Mediates the gift panel. The init notification carries the target TablePlayerInfo, and the
 * mediator looks up that player's full entry in the table start data and passes it, the gift
 * config and the remaining cooldown to the view. The use notification sends the chosen gift to
 * that player through B2TableProxy and closes the panel.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class ShowGiftMediator :  Mediator, IMediator
{
    public new const string NAME = "ShowGiftMediator";

    ShowGiftView View
    {
        get { return (ShowGiftView)ViewComponent; }
    }
    public ShowGiftMediator(ShowGiftView mainView) : base(NAME, mainView)
    {        
    }
    public override void OnRegister()
    {
        base.OnRegister();
    }
    public override IList<string> ListNotificationInterests()
    {
        IList<string> notiList = new List<string>();
		notiList.Add("view_b2_table_gift_init");
        notiList.Add("view_b2_table_gift_use");
		return notiList;
    }
    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_b2_table_gift_init":
                InitData(noti.Body as TablePlayerInfo);
				break;
            case "view_b2_table_gift_use":
                ShowGift((KeyValuePair<TablePlayerInfo, GiftCfgVo>)noti.Body);
                break;
            default:
                break;
        }
    }



    void InitData(TablePlayerInfo info)
    {
        var configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        var b2TableProxy = AppFacade.Instance.RetrieveProxy(B2TableProxy.NAME) as B2TableProxy;
        int cd = 0;
        int now = TimeUtil.GetUtcTime();
        // Remaining cooldown is LastUseGiftTime + cd - now, floored at 0; with cd at 0 it is 0
        // unless the stored time is later than now, e.g. now 100 and last use 90 gives 0.
        int leftCDTime = now >= b2TableProxy.LastUseGiftTime + cd ? 0 : b2TableProxy.LastUseGiftTime + cd - now;
        foreach (var item in b2TableProxy.StartData.players)
        {
            // Matching is by player id, and the view is filled from the start-data entry rather
            // than from the notification body.
            if (item.player == info.player)
            {
                View.SetData(item, configProxy.Cfg.Gift, leftCDTime, cd);
            }
        }
    }

    void ShowGift(KeyValuePair<TablePlayerInfo, GiftCfgVo> kv)
    {
        var b2TableProxy = AppFacade.Instance.RetrieveProxy(B2TableProxy.NAME) as B2TableProxy;
        if (b2TableProxy != null)
        {
            b2TableProxy.SendGift(kv.Key.player,kv.Value.id);
        }
        View.Hide();
    } 


}
