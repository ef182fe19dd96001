/*
 * Member manager popup with a member list panel and a kick confirmation panel. Awake sends this
 * view to command_guild_member_mgr, finds both panels and hides the confirmation and the row
 * template; each Active sends the view again and requests view_guild_member_set_data so the list
 * refills. ShowKickMemberUI fills and opens the confirmation for one member, and Hide fades the
 * list panel before posting command_close_guild_member_mgr.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公会管理员界面，包含：成员管理，转让会长，解散公会
/// </summary>
public class GuildMemberMgrView : UIView
{
    ScrollDynamicContent m_scrollDynamicContent;

    Transform m_panConfirm;


    public GuildMemberMgrView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIGuildMemberMgr");
        AppFacade.Instance.RegisterCommand("command_guild_member_mgr", typeof(GuildMemberMgrCommand));
        AppFacade.Instance.RegisterCommand("command_close_guild_member_mgr", typeof(GuildMemberMgrCloseCommand));
    }

    /// <summary>
    /// 取出scroll
    /// </summary>
    /// <returns></returns>
    public ScrollDynamicContent GetScrollDynamicContent()
    {
        // Null until Awake has found member_content.
        return m_scrollDynamicContent;
    }

    public void ShowKickMemberUI(GuildMemberVo member)
    {
        m_panConfirm.gameObject.SetActive(true);

        var btn_yes = GoHelper.Get<Button>(m_panConfirm, "btn_yes");
        // The panel is reused, so old listeners are cleared first; otherwise yes would also kick
        // every member the panel was opened for earlier.
        btn_yes.onClick.RemoveAllListeners();
        btn_yes.onClick.AddListener(() =>
        {
            //发送踢人请求
            AppFacade.Instance.SendNotification("view_guild_member_send_kick_sure", member.uid);
            // The panel fades out right after the request is posted, without waiting for a reply.
            PopupHelper.Fade(m_panConfirm.Find("node_content"), () =>
            {
                m_panConfirm.gameObject.SetActive(false);
            });
        });

        var btn_cancel = GoHelper.Get<Button>(m_panConfirm, "btn_cancel");
        btn_cancel.onClick.RemoveAllListeners();
        btn_cancel.onClick.AddListener(() =>
        {
            PopupHelper.Fade(m_panConfirm.Find("node_content"), () =>
            {
                m_panConfirm.gameObject.SetActive(false);
            });
        });

        var txt_whether = GoHelper.Get<Text>(m_panConfirm, "txt_whether");
        txt_whether.text = string.Format(StringUtil.GetI18nText("txt_guild_member_kick_tips"), member.profile.name);

        var txt_add_info = GoHelper.Get<Text>(m_panConfirm, "txt_add_info");
        // Shows total contribution, the same figure the member row displays.
        txt_add_info.text = string.Format(StringUtil.GetI18nText("txt_guild_member_item_coin"), member.totalContribution);

        var txt_name_info = GoHelper.Get<Text>(m_panConfirm, "txt_name_info");
        txt_name_info.text = member.profile.name;

        var txt_lv_info = GoHelper.Get<Text>(m_panConfirm, "txt_lv_info");
        txt_lv_info.text = string.Format("LV.{0}", member.profile.level);

        var img_head = GoHelper.Get<Image>(m_panConfirm, "img_head");
        img_head.sprite = PathUtil.GetAvatar(member.profile.avatar);

        var txt_rank = GoHelper.Get<Text>(m_panConfirm, "txt_rank");
        txt_rank.text = StringUtil.GetI18nText(member.role);
        txt_rank.color = ColorUtil.GetGuildColor(member.role);

        var bg_info = GoHelper.Get<Image>(m_panConfirm, "bg_info");
        bg_info.sprite = PathUtil.GetFlag(StringUtil.GetFlagName(member.profile.country));
        // Opens with no completion callback and leaves m_playing alone, so it is independent of
        // the list panel's animation guard.
        PopupHelper.Popup(m_panConfirm.Find("node_content"), null);
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_guild_member_mgr", this);
        //隐藏状态
        var memgr = transform.Find("ui_member");
        m_panConfirm = transform.Find("ui_confirm");

        var memberRoot = GoHelper.Get<Transform>(memgr, "member_content");
        m_scrollDynamicContent = memberRoot.GetComponent<ScrollDynamicContent>();

        var memberItem = GoHelper.Get<Transform>(memgr, "member_item");
        // The row template is hidden so the template itself does not appear among the members.
        if (memberItem != null)
        {
            memberItem.gameObject.SetActive(false);
        }

        memgr.gameObject.SetActive(true);

        // The confirmation starts hidden and is shown only through ShowKickMemberUI.
        m_panConfirm.gameObject.SetActive(false);
    }

    public override void Active()
    {
        base.Active();

        // Sent again on every activation, not only from Awake, and followed by the request that
        // makes the mediator refill the list.
        AppFacade.Instance.SendNotification("command_guild_member_mgr", this);
        AppFacade.Instance.SendNotification("view_guild_member_set_data");
        if(m_playing)
        {
            return;
        }
        m_playing = true;

        PopupHelper.Popup(transform.Find("ui_member/node_content"), () =>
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

        if(m_playing)
        {
            // A close during a running animation is dropped.
            return;
        }

        m_playing = true;

        PopupHelper.Fade(transform.Find("ui_member/node_content"), ()=>
        {
            m_playing = false;

            base.Hide();

            // The close command goes out only after the fade and the base hide have both finished.
            AppFacade.Instance.SendNotification("command_close_guild_member_mgr");
        });
    }

    #region 初始化数据
    private void InitView()
    {
        
    }
    #endregion 
}
