/*
 * Mediates the sticker upgrade view, switching it between the normal and the speed-up upgrade
 * modes. It keeps the current operation and item in m_data. The upgrade button sends that pair to
 * StickerProxy.SendUpgrade. The proxy's "view_sticker_send_upgrade_res" reply rebuilds m_data from
 * the returned sticker and flips the mode. The preview notification opens StickerPreviewView with
 * the current item.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class StickerSpeedUpgradeMediator : Mediator, IMediator
{
    public const string NAME = "StickerUpgradeMediator";
    /// <summary>
    /// Set by the init notification and replaced after every reply; the upgrade and preview
    /// handlers read it, so it must be set before they run.
    /// </summary>
    KeyValuePair<StickerOperationType, StickerItemData> m_data;

    public StickerSpeedUpgradeMediator(StickerUpgradeView mainView) : base(NAME, mainView) {}

    StickerUpgradeView View
    {
        get { return (StickerUpgradeView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_upgrade_init_view");
        list.Add("view_sticker_send_upgrade");
        list.Add("view_sticker_send_upgrade_res");
        list.Add("view_sticker_open_preview");
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification noti)
    {
        switch (noti.Name)
        {
            case "view_upgrade_init_view":
                OnInitView((KeyValuePair<StickerOperationType, StickerItemData>)noti.Body);
                break;
            case "view_sticker_send_upgrade":
                OnSendUpgrade();
                break;
            case "view_sticker_send_upgrade_res":
                OnSendUpgradeRes((KeyValuePair<StickerOperationType, StickerUpgradeResult>)noti.Body);
                break;
            case "view_sticker_open_preview":
                OpenPreview((bool)noti.Body);
                break;
        }
    }


    void OnInitView(KeyValuePair<StickerOperationType, StickerItemData> kvp)
    {
        m_data = kvp;
        View.InitView(kvp.Key, kvp.Value);
    }

    void OnSendUpgrade()
    {
        StickerProxy proxy = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;
        if (proxy != null)
        {
            // The key in m_data decides whether the proxy sends the normal or the speed-up
            // command.
            proxy.SendUpgrade(m_data);
        }
    }

    void OnSendUpgradeRes(KeyValuePair<StickerOperationType, StickerUpgradeResult> kvp)
    {
        UserProxy proxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (proxy != null)
        {
            // The top bar reads the UserProxy's user info; the proxy asked for a refresh just
            // before it sent this reply.
            View.SetTopCurrency(proxy.UserInfo.gem, proxy.UserInfo.coin);
        }

        string strName = StickerUtil.GetName(kvp.Value.sticker.stickerId) + ",";
        strName += "表情快速强化成功！";
        TipsNoticeView.getInstance.ShowTips(strName);

        // The returned sticker is paired with the previous config, so the config is assumed not to
        // change on upgrade.
        StickerItemData data = new StickerItemData(kvp.Value.sticker, m_data.Value.CfgVo);
        // The mode alternates: after an Uprade reply the view shows SpeedUprade, and any other key
        // switches it back to Uprade.
        if (kvp.Key == StickerOperationType.Uprade)
        {
            View.InitView(StickerOperationType.SpeedUprade, data);
            m_data = new KeyValuePair<StickerOperationType, StickerItemData>(StickerOperationType.SpeedUprade, data);
        }
        else
        {
            View.InitView(StickerOperationType.Uprade, data);
            m_data = new KeyValuePair<StickerOperationType, StickerItemData>(StickerOperationType.Uprade, data);
        }
    }

    void OpenPreview(bool flag)
    {
        Debug.Log("------OpenPreview "+ flag);
        // The flag becomes StickerPreviewData.next, which makes the preview show one level higher
        // when it is true.
        UIView.ShowUI<StickerPreviewView>(new StickerPreviewData() {
            data = m_data.Value,
            next = flag
        });
    }
}
