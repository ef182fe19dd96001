/*
 * Fills the sticker panel and closes it after use. On init it clears the view and creates four
 * items, types 1 to 4, whose icons come from the player's current sticker set in StickerProxy and
 * which all share one remaining cooldown. On the use notification it only hides the view and
 * ignores the body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;

public class ShowStickerMediator : Mediator, IMediator {
    public new const string NAME = "ShowStickerMediator";

    ShowStickerView View
    {
        get { return (ShowStickerView)ViewComponent; }
    }
    public ShowStickerMediator(ShowStickerView mainView) : base(NAME, mainView)
    {       
    }
    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notiList = new List<string>();
        notiList.Add("view_b2_table_sticker_init");
        notiList.Add("view_b2_table_sticker_use");
        return notiList;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_b2_table_sticker_init":
                InitData();
                break;
            case "view_b2_table_sticker_use":
                OnClose();
                break;
            default:
                break;
        }
    }

    void InitData()
    {
        View.ClearAllItem();
        var stProxy = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;
        int stickerId = stProxy.Sticker;
        var configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        int cd = 0;
        var b2Proxy = AppFacade.Instance.RetrieveProxy(B2TableProxy.NAME) as B2TableProxy;
        int now = TimeUtil.GetUtcTime();
        // Same rule as the gift cooldown: LastUseStickerTime + cd - now, or 0 once now has reached
        // that point; with cd at 0, only a stored time later than now leaves a cooldown.
        int leftCDTime = now >= b2Proxy.LastUseStickerTime + cd ? 0 : b2Proxy.LastUseStickerTime + cd - now;
        // The loop index is both the item Type sent on click and the icon index passed to
        // StickerUtil.
        for (int i = 1; i <= 4; i++)
        {
            Sprite icon = StickerUtil.GetGameIconSprite(stickerId, i);

            View.CreateItem(i, icon, leftCDTime, cd);     
        }
    }

    void OnClose()
    {
        Debug.Log("OnClose");
        View.Hide();
    }
}
