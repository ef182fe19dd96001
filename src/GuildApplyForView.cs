/*
 * Popup for guild join requests. The constructor sets the prefab path and registers the open and
 * close commands. Awake and Active send the open command with the view itself. Active then asks
 * the mediator to fill the list. A shared m_playing flag keeps the popup and fade animations from
 * overlapping. Hide reports the close only after its fade finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuildApplyForView : UIView
{
    ScrollDynamicContent m_scrollDynamicContent;

    public GuildApplyForView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIGuildApplyFor");
        AppFacade.Instance.RegisterCommand("command_guild_apply_for", typeof(GuildApplyForCommand));
        AppFacade.Instance.RegisterCommand("command_close_guild_apply_for", typeof(GuildApplyForCloseCommand));
    }

    public ScrollDynamicContent GetScrollDynamicContent()
    {
        return m_scrollDynamicContent;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_guild_apply_for", this);
        // The row template inside the grid is hidden, so only rows that ScrollDynamicContent
        // creates are visible.
        Transform grid = GoHelper.Get<Transform>(transform, "audit_content");
        m_scrollDynamicContent = grid.GetComponent<ScrollDynamicContent>();
        Transform item = GoHelper.Get<Transform>(grid, "audit_item");
        if (item != null)
        {
            item.gameObject.SetActive(false);
        }
    }

    public override void Active()
    {
        base.Active();
        // These notifications go out before the animation guard, so the data refreshes even if a
        // popup animation is still running.
        AppFacade.Instance.SendNotification("command_guild_apply_for", this);
        AppFacade.Instance.SendNotification("view_guild_apply_for_SET_data");
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        PopupHelper.Popup(GoHelper.Get<Transform>(transform, "node_content"), () =>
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
        // A hide that arrives while an animation is playing is dropped, not queued.
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        PopupHelper.Fade(GoHelper.Get<Transform>(transform, "node_content"), () =>
        {
            // The base hide and the close command wait for the fade callback, so the panel stays
            // visible until the fade ends.
            m_playing = false;
            base.Hide();
            AppFacade.Instance.SendNotification("command_close_guild_apply_for");
        });
    }

    void InitView()
    {

    }

}
