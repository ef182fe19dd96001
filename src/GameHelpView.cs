/*
 * Runs a popup help panel: activation plays a pop-in animation on the content node, and hiding
 * fades it out and only then calls the base hide. The shared m_playing flag makes either call
 * return early while an animation is still running.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameHelpView : UIView
{
    public GameHelpView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIDescription");
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
    }

    public override void Active()
    {
        base.Active();
        if (m_playing)
        {
            return;
        }
        //start popup animation
        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), delegate
        {
            m_playing = false;
        });
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        ScrollRect scrollRect = GoHelper.Get<ScrollRect>(transform, "pan_description");
        // Resets the scroll to the top for the next opening.
        scrollRect.verticalNormalizedPosition = 1f;

        PopupHelper.Fade(transform.Find("node_content"), delegate
        {
            m_playing = false;
            base.Hide();
        });
    }
}
