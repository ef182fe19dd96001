/*
 * Sticker draw popup with a gem draw button and a coin draw button. Its constructor registers the
 * open and close commands; Awake announces the view with itself as the body, finds its widgets and
 * wires the buttons. A click disables both buttons and sends the draw type. The buttons stay
 * disabled until InitView or OnDrawRevMsg turns them back on, which keeps a second draw from being
 * sent while one is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Patterns;
using UnityEngine.Events;
using DG.Tweening;
using PureMVC.Interfaces;

public class StickerDrawView : UIView
{
    Button m_gemDraw, m_coinDraw;
    Text m_gem,m_coin;

    public StickerDrawView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIStickerDraw");

        AppFacade.Instance.RegisterCommand("view_stciker_draw", typeof(StickerDrawViewCommand));
        AppFacade.Instance.RegisterCommand("view_close_sticker_draw", typeof(StickerDrawViewCloseCommand));
    }

    /// <summary>
    /// Called through StickerDrawMediator once a draw response comes back, ending the lock set by a
    /// draw click.
    /// </summary>
    public void OnDrawRevMsg()
    {
        if(m_gemDraw != null)
            m_gemDraw.interactable = true;
        if(m_coinDraw != null)
            m_coinDraw.interactable = true;
    }

    /// <summary>
    /// Also re-enables both buttons, so reopening the popup clears a lock left over from an earlier
    /// draw.
    /// </summary>
    public void InitView(int coin,int gem)
    {
        if (m_gemDraw != null)
            m_gemDraw.interactable = true;
        if (m_coinDraw != null)
            m_coinDraw.interactable = true;

        if (m_gem != null)
        {
            m_gem.text = gem.ToString();
        }

        if(m_coin != null)
        {
            m_coin.text = coin.ToString();
        }
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        // This is sent before the widget fields are assigned; InitView and OnDrawRevMsg check each
        // field for null.
        AppFacade.Instance.SendNotification("view_stciker_draw", this);
        m_gemDraw = GoHelper.Get<Button>(transform, "btn_senior");
        m_coinDraw = GoHelper.Get<Button>(transform, "btn_ordinary");
        m_gem = GoHelper.Get<Text>(transform, "txt_top_gem");
        m_coin = GoHelper.Get<Text>(transform, "txt_top_coin");
        if (m_gemDraw != null)
        {
            m_gemDraw.onClick.AddListener(() => {
                m_gemDraw.interactable = false;
                if (m_coinDraw != null)
                    m_coinDraw.interactable = false;
                AppFacade.Instance.SendNotification("view_sticker_send_draw", StickerDrawType.Gem);
            });
        }
        if (m_coinDraw != null)
        {
            m_coinDraw.onClick.AddListener(() => {
                m_coinDraw.interactable = false;
                if (m_gemDraw != null)
                    m_gemDraw.interactable = false;
                AppFacade.Instance.SendNotification("view_sticker_send_draw", StickerDrawType.Coin);
            });
        }
        var closeBtn = GoHelper.Get<Button>(transform, "btn_close");
        if (closeBtn != null)
            closeBtn.onClick.AddListener(() =>
            {
                Hide();
            });
        else
            Debug.Log("btn_close");
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Active()
    {
        base.Active();
        // Asks the draw mediator for the costs before the popup animation starts; the request is
        // sent even when an animation is already running, in which case the animation is skipped.
        AppFacade.Instance.SendNotification("view_sticker_draw_init_view");

        if (m_playing)
            return;
        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), () =>
        {
            m_playing = false;
        });
    }

    public override void Hide()
    {
        if (m_playing)
            return;
        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
            base.Hide();
        });
    }
}
