/*
 * Mediates the sticker unlock popup: it stores the operation and item that the view sends on
 * activation, and sends the unlock through StickerProxy.SendUpgrade. The proxy routes Unlock
 * replies back here as "view_sticker_send_make_res". On that reply the popup closes and
 * StickerUpgradeView opens for the newly returned sticker.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;

public class StickerUnlockMediator : Mediator, IMediator
{
    public const string NAME = "StickerUnlockMediator";

    KeyValuePair<StickerOperationType, StickerItemData> m_data;
    public StickerUnlockMediator(StickerUnlockView mainView) : base(NAME, mainView) {}

    StickerUnlockView View
    {
        get { return (StickerUnlockView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_sticker_make_init_view");
        list.Add("view_sticker_send_make_req");
        list.Add("view_sticker_send_make_res");
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification noti)
    {
        switch (noti.Name)
        {
            case "view_sticker_make_init_view":
                OnInitView((KeyValuePair<StickerOperationType, StickerItemData>)noti.Body);
                break;
            case "view_sticker_send_make_req":
                OnSendMakeReq();
                break;
            case "view_sticker_send_make_res":
                OnSendMakeRes((KeyValuePair<StickerOperationType, StickerUpgradeResult>)noti.Body);
                break;
        }
    }


    void OnInitView(KeyValuePair<StickerOperationType, StickerItemData> data)
    {
        ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (proxy != null)
        {
            // m_data is stored only when a ConfigProxy exists; otherwise a later make request
            // sends the previous value or the default one.
            m_data = data;
            View.InitView(data.Value);
        }
    }

    void OnSendMakeReq()
    {
        StickerProxy proxy = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;
        if (proxy != null)
        {
            // With an Unlock key the proxy sends "stickerUpgrade" and routes the reply back to
            // this mediator.
            proxy.SendUpgrade(m_data);
        }
    }

    void OnSendMakeRes(KeyValuePair<StickerOperationType, StickerUpgradeResult> kvp)
    {
        Debug.Log("OnSendMakeRes");
        UserProxy proxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (proxy != null)
        {
            View.SetTopCurrency(proxy.UserInfo.gem, proxy.UserInfo.coin);
        }
        StickerUpgradeResult upgrade = kvp.Value;

        string strName = StickerUtil.GetName(upgrade.sticker.stickerId) + ",";
        strName += "表情强化成功！";
        TipsNoticeView.getInstance.ShowTips(strName);
        // The popup fades out before the upgrade view opens; Hide does nothing if a tween is
        // already running.
        View.Hide();

        Debug.Log("---------------------------------");
        //打开升级界面
        StickerItemData data = new StickerItemData(kvp.Value.sticker, m_data.Value.CfgVo);
        UIView.ShowUI<StickerUpgradeView>(new KeyValuePair<StickerOperationType, StickerItemData>(StickerOperationType.Uprade, data));
    }
}
