/*
 * Shows the unlock popup for one sticker: a fragment progress bar, the cost label and four item
 * slots. The constructor registers its commands, and Awake sends the view to its command and then
 * finds its child widgets. Active sends the popup's data to StickerUnlockMediator, which calls
 * InitView. The button sends a make request that the mediator turns into an upgrade call on
 * StickerProxy.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class StickerUnlockView : UIView
{
    Button m_make;
    Transform m_list;
    Image m_bar;
    Text m_barValue;
    Text m_strGem;
    Image m_fragmentIcon;

    public StickerUnlockView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIStickerUnlock");

        AppFacade.Instance.RegisterCommand("view_stciker_make", typeof(StickerUnlockViewCommand));
        AppFacade.Instance.RegisterCommand("view_close_sticker_make", typeof(StickerUnlockViewCloseCommand));
    }

    //================================================================
    public void InitView(StickerItemData data)
    {
        ShowSmilie(data.InfoVo);

        if (m_bar != null)
        {
            // The bar fill and its text both come from StickerUtil, computed from the sticker info
            // and its config.
            m_bar.fillAmount = StickerUtil.GetBarFillAmount(data.InfoVo, data.CfgVo);
        }
        if (m_barValue != null)
        {
            m_barValue.text = StickerUtil.GetBarValue(data.InfoVo, data.CfgVo);
        }

        // The button shows the free label only when no upgrade is running; otherwise the text set
        // earlier is kept.
        if (!data.InfoVo.isUpgrade())
        {
            m_strGem.text = "免 費";
       }
       else
       {

       }

        m_fragmentIcon.sprite = PathUtil.GetImage(StickerUtil.GetFragmentIcon(data.InfoVo.stickerId));
    }

    //AWAKE==========================================================
    public override void Awake(GameObject go)
    {
        base.Awake(go);

        // Sent before the child lookups below, so any handler of this notification runs while the
        // widget fields are still unset.
        AppFacade.Instance.SendNotification("view_stciker_make", this);

        m_bar = GoHelper.Get<Image>(transform, "img_progress_bar");
        m_barValue = GoHelper.Get<Text>(transform, "img_progress_bar_value");
        m_list = GoHelper.Get<Transform>(transform, "layout_sticker");
        m_make = GoHelper.Get<Button>(transform, "btn_upgrade");
        m_strGem = GoHelper.Get<Text>(transform, "txt_btn_gem");
        m_fragmentIcon = GoHelper.Get<Image>(transform, "img_progress_icon");

        // The click listener is added only when the button exists, and it sends a notification
        // with no body.
        if (m_make != null)
        {
            m_make.onClick.AddListener(delegate ()
            {
                AppFacade.Instance.SendNotification("view_sticker_send_make_req");
            });
        }
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Active()
    {
        base.Active();
        // data is unboxed to the key/value pair, so data of any other type throws here.
        AppFacade.Instance.SendNotification("view_sticker_make_init_view", (KeyValuePair<StickerOperationType, StickerItemData>)data);

        // m_playing prevents overlapping popup and fade tweens; Hide uses the same flag.
        if (m_playing) return;
        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), delegate ()
        {
            m_playing = false;
        });
    }

    public override void Hide()
    {
        if (m_playing) return;
        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), delegate ()
        {
            m_playing = false;
            base.Hide();
        });
    }

    //================================================================
    void ShowSmilie(StickerInfoVo info)
    {
        // The list is cleared and rebuilt with slots 1 to 4 on each InitView, so items don't pile
        // up.
        GoHelper.ClearChild(m_list);
        for (int i = 1; i <= 4; i++)
        {
            CreateSmilieItem(i, info);
        }
    }

    void CreateSmilieItem(int i, StickerInfoVo info)
    {
        GameObject obj = PathUtil.GetHallItem("item_sticker_smilie");
        obj.transform.SetParent(m_list);
        obj.transform.localScale = Vector3.one;
        StickerSmilieItemView view = obj.AddComponent<StickerSmilieItemView>();
        // false means the stars show the current level and not the next one.
        view.SetData(i, info, false);
    }
}
