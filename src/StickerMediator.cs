/*
 * Drives the sticker screen through notifications. It fills in currencies and draw costs, rebuilds
 * the sticker list from StickerProxy joined with the configuration, and passes draw and equip
 * requests on to StickerProxy. When a draw response arrives, it plays the draw effect, tells the
 * draw popup to re-enable its buttons, shows the first reward, refreshes the currencies and the
 * list, and plays a sound. The equip response only shows a tip.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using System;

/// <summary>
/// 表情界面中介
/// </summary>
public class StickerMediator : Mediator
{
    // 名字
    public new const string NAME = "StickerMediator";

    public StickerMediator(StickerView mainView) : base(NAME, mainView)
    {
    }

    StickerView View { get { return (StickerView)ViewComponent; } }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// 映射的消息
    /// </summary>
    /// <returns></returns>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_sticker_init");
        list.Add("view_sticker_send_set");
        list.Add("view_sticker_send_set_res");
        list.Add("view_sticker_update_list");
        list.Add("view_sticker_send_draw");
        list.Add("view_sticker_send_draw_res");
        list.Add("view_update_coin_gen");
        return list;
    }

    /// <summary>
    ///  消息处理
    /// </summary>
    /// <param name="noti"></param>
    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_update_coin_gen":
                UpdateCurrency();
                break;
            case "view_sticker_init":
                {
                    OnInitView();
                }
                break;
            case "view_sticker_update_list":
                {
                    OnUpdateItems();
                }
                break;
            case "view_sticker_send_draw":
                {
                    // The body is unboxed, so it must be a StickerDrawType value; any other body
                    // throws InvalidCastException.
                    var type = (StickerDrawType)noti.Body;
                    OnSendDraw(type);
                }
                break;
            case "view_sticker_send_draw_res":
                {
                    var v = noti.Body as CommonRewardVo ;
                    OnSendDrawRes(v);
                }
                break;
            case "view_sticker_send_set":
                {
                    var info = (StickerInfoVo)noti.Body;
                    OnSendSet(info);
                }
                break;
            case "view_sticker_send_set_res":
                {
                    // Likewise, the body must be a boxed int; the value is passed on but
                    // OnSendSetRes does not use it.
                    var sticker = (int)noti.Body;
                    OnSendSetRes(sticker);
                }
                break;
        }
    }

    void UpdateCurrency()
    {
        UIUtil.UpdateTopCurrency(View);
    }

    void OnInitView()
    {
        ConfigProxy cp = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        UserProxy up = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (cp != null && up != null)
        {
            // Passes gem before coin to SetTopCurrency, while the draw costs go coin first.
            View.ShowGemBtnEffect(up.UserInfo.gem);
            View.SetTopCurrency(up.UserInfo.gem, up.UserInfo.coin);
            View.SetDrawConst(cp.Cfg.Sticker.cost.coin, cp.Cfg.Sticker.cost.gem);
        }
    }

    /// <summary>
    /// Joins each owned entry to its config by matching stickerId against id, and shows one item
    /// per match, so an entry with no config entry is not shown. The count uses level above 0:
    /// entries at levels 0, 2 and 1 with five config entries give SetMeQuantity(2, 5).
    /// </summary>
    void OnUpdateItems()
    {
        ConfigProxy cp = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        ItemProxy ip = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
        StickerProxy sp = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;

        if (cp == null || ip == null || sp == null)
            return;

        // Clearing first lets this run again after every draw without duplicating items.
        View.ClearItems();
        int meNum = 0;
        foreach (KeyValuePair<string, StickerInfoVo> kv in sp.Stickers)
        {
            foreach (KeyValuePair<string, StickerCfgVo> kV in cp.Cfg.Sticker.list)
            {
                if (kv.Value.stickerId == kV.Value.id)
                {
                    var cfg = kV.Value;
                    View.ShowItem(kv.Value, cfg);
                }
            }
            if (kv.Value.level > 0)
                meNum += 1;
        }
        View.SetMeQuantity(meNum, cp.Cfg.Sticker.list.Count);
    }

    void OnSendDraw(StickerDrawType type)
    {
        StickerProxy sp = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;
        sp.SendDraw(type);
    }

    void OnSendDrawRes(CommonRewardVo vo)
    {
        // The draw popup gets its buttons back before the result popup opens on top.
        View.ShowDrawEffect();
        AppFacade.Instance.SendNotification("view_sticker_draw_draw_rev_msg");
        // An empty reward list passes null, and the result popup then leaves its labels unchanged.
        UIView.ShowUI<StickerDrawReslutView>(vo.reward.Count > 0 ? vo.reward[0] : null);
        UserProxy up = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (up != null)
        {
            View.SetTopCurrency(up.UserInfo.gem, up.UserInfo.coin);
            View.ShowGemBtnEffect(up.UserInfo.gem);
        }

        // Rebuilds the list so that new fragments or unlocks from the draw show at once.
        OnUpdateItems();
        MgrHelper.SoundMgr.PlayGetItem();
    }

    void OnSendSet(StickerInfoVo info)
    {
        StickerProxy sp = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;
        sp.SendSet(info);
    }

    void OnSendSetRes(int sticker)
    {
        // Shows a fixed success tip whatever sticker id came back.
        string tips = "表情装备成功，可以在牌局使用了！";
        TipsNoticeView.getInstance.ShowTips(tips);
    }

}
