/*
 * Connects the sticker draw popup to two notifications: one fills in the draw costs from
 * ConfigProxy, and the other re-enables the draw buttons after a draw result arrives.
 * StickerDrawView sends the init notification each time it is activated, and StickerMediator sends
 * the result notification after a draw response.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using DG.Tweening;

public class StickerDrawMediator : Mediator
{
    // 名字
    public new const string NAME = "StickerDrawMediator";

    public StickerDrawMediator(StickerDrawView mainView) : base(NAME, mainView)
    {
    }

    /// <summary>
    /// Casts the component passed to the constructor back to StickerDrawView.
    /// </summary>
    StickerDrawView View { get { return (StickerDrawView)ViewComponent; } }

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
        list.Add("view_sticker_draw_init_view");
        list.Add("view_sticker_draw_draw_rev_msg");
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

            case "view_sticker_draw_init_view":
                {
                    OnInitView();
                }
                break;
            case "view_sticker_draw_draw_rev_msg":
                {
                    OnDrawRevMsg();
                }
                break;
        }
    }

    void OnInitView()
    {
        ConfigProxy cp = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (cp != null)
        {
            // Passes the coin cost first, then the gem cost, matching InitView's parameter order;
            // with no ConfigProxy registered, the view keeps its previous labels.
            View.InitView(cp.Cfg.Sticker.cost.coin, cp.Cfg.Sticker.cost.gem);
        }
    }

    void OnDrawRevMsg()
    {
        View.OnDrawRevMsg();
    }
}
