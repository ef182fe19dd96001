/*
 * Help popup that scales its content in when activated and fades it out when hidden, with an
 * m_playing flag that keeps two animations from overlapping.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class StickerHelpView : UIView
{

    public StickerHelpView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIStickerHelp");
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        GoHelper.Get<Button>(transform, "btn_help_close").onClick.AddListener(HelpOnClickClose);
    }


    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Active()
    {
        base.Active();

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

    // 关闭界面
    void HelpOnClickClose()
    {
        // Fades the sticker_help child first and only then calls Hide, which fades node_content;
        // if another animation is playing by then, Hide returns and the popup stays open.
        PopupHelper.Fade(transform.Find("sticker_help"), () =>
        {
            Hide();
        });
    }
}
