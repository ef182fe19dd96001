/*
 * One row of the guild member list. Callers fill the public fields, then call InitView, which
 * looks up each child control once, renders name, level, avatar, flag, role, contribution and days
 * since last online, and shows the management buttons the viewer's role allows. Kick and role
 * buttons post notifications carrying Uid, alone or paired with a proposed role; dismiss posts one
 * without a body.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GuildMemberItemView : MonoBehaviour 
{

    public string Uid = string.Empty;

    public int AvatarId;

    public int Level;

    public string Name = string.Empty;

    public string Country = string.Empty;

    public int Contribution_Coin;

    /// <summary>
    /// Subtracted from TimeUtil.GetUtcTime to work out days since last online.
    /// </summary>
    public int LastDateline;

    public string Position = string.Empty;

    /// <summary>
    /// Role of the player viewing the list; only GuildConst.Leader unlocks the buttons.
    /// </summary>
    public string MyPosition = string.Empty;

    Image m_country = null;

    Text m_position = null;

    Image m_avatar = null;

    Text m_level = null;

    Text m_Name = null;

    Text m_Contribution = null;

    Text m_Online = null;

    Button m_drop = null;

    Button m_up = null;

    Button m_kick = null;

    Button m_dismiss = null;

    void Start () {
	
	}

    /// <summary>
	/// 刷新有条目的内容
	/// </summary>
    public void InitView()
    {
        // Each control is looked up on the first InitView only and reused afterwards, so the row
        // can be refreshed by calling InitView again.
        if (m_country == null)
        {
            m_country = GoHelper.Get<Image>(transform, "img_country");
        }
        m_country.sprite = PathUtil.GetFlag(StringUtil.GetFlagName(Country));

        if (m_position == null)
        {
            m_position = GoHelper.Get<Text>(transform, "txt_position");
        }
        // Position serves as both the localization key and the color key for the role label.
        m_position.text = StringUtil.GetI18nText(Position);
        m_position.color = ColorUtil.GetGuildColor(Position);

        if (m_avatar == null)
        {
            m_avatar = GoHelper.Get<Image>(transform, "img_head");
        }
        m_avatar.sprite = PathUtil.GetAvatar(AvatarId);

        if (m_level == null)
        {
            m_level = GoHelper.Get<Text>(transform, "txt_lv_member");
        }
        m_level.text = string.Format("LV.{0}", Level);

        if (m_Name == null)
        {
            m_Name = GoHelper.Get<Text>(transform, "txt_name_member");
        }
        m_Name.text = Name;

        if (m_Contribution == null)
        {
            m_Contribution = GoHelper.Get<Text>(transform, "txt_add_up");
        }
        m_Contribution.text = string.Format(StringUtil.GetI18nText("txt_guild_member_item_coin"), Contribution_Coin);

        if (m_Online == null)
        {
            m_Online = GoHelper.Get<Text>(transform, "txt_online_day");
        }
        int offset = TimeUtil.GetUtcTime() - LastDateline;
        // The gap between now and LastDateline becomes a day count through TimeSpan2Day.
        int day = TimeUtil.TimeSpan2Day(offset);
        m_Online.text = string.Format(StringUtil.GetI18nText("txt_guild_member_item_day"), day);

        // Listeners are added only alongside the first lookup, so repeated InitView calls do not
        // stack duplicate handlers.
        if (m_drop == null)
        {
            m_drop = GoHelper.Get<Button>(transform, "btn_drop");
            m_drop.onClick.AddListener(OnPositionDown);
        }

        if (m_kick == null)
        {
            m_kick = GoHelper.Get<Button>(transform, "btn_kick");
            m_kick.onClick.AddListener(OnKick);
        }

        if (m_dismiss == null)
        {
            m_dismiss = GoHelper.Get<Button>(transform, "btn_dimiss");
            m_dismiss.onClick.AddListener(OnDismissGuild);
        }

        if (m_up == null)
        {
            m_up = GoHelper.Get<Button>(transform, "btn_up");
            m_up.onClick.AddListener(OnPositionUp);
        }

        //只有会长才有权限
        if (MyPosition != GuildConst.Leader)
        {
            m_drop.gameObject.SetActive(false);
            m_up.gameObject.SetActive(false);
            m_kick.gameObject.SetActive(false);
            m_dismiss.gameObject.SetActive(false);
            return;
        }

        // For a leader viewer: the leader's own row offers only dismiss, a co-leader row offers
        // demote and kick, and any other row offers promote and kick.
        if (Position == GuildConst.Leader)
        {
            m_drop.gameObject.SetActive(false);
            m_up.gameObject.SetActive(false);
            m_kick.gameObject.SetActive(false);
            m_dismiss.gameObject.SetActive(true);
        }
        else if (Position == GuildConst.Coleader)
        {
            m_drop.gameObject.SetActive(true);
            m_up.gameObject.SetActive(false);
            m_kick.gameObject.SetActive(true);
            m_dismiss.gameObject.SetActive(false);
        }
        else
        {
            m_drop.gameObject.SetActive(false);
            m_up.gameObject.SetActive(true);
            m_kick.gameObject.SetActive(true);
            m_dismiss.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rows built by GuildMemberMgrMediator.SetMember have their kick listeners replaced, so there
    /// kick goes through the confirm panel instead of this handler.
    /// </summary>
    public void OnKick()
    {
        //显示对话框的内容
        AppFacade.Instance.SendNotification("view_guild_member_on_kick", Uid);
    }

    public void OnPositionUp()
    {
        // Promotion always proposes Coleader, so a regular member row sends (Uid, Coleader).
        string position = GuildConst.Coleader;
        KeyValuePair<string, string> pair = new KeyValuePair<string, string>(this.Uid, position);
        AppFacade.Instance.SendNotification("view_guild_member_on_change_position", pair);
    }

    public void OnPositionDown()
    {
        // Demotion always proposes Member; the button is only shown on co-leader rows.
        string position = GuildConst.Member;
        KeyValuePair<string, string> pair = new KeyValuePair<string, string>(this.Uid, position);
        AppFacade.Instance.SendNotification("view_guild_member_on_change_position", pair);
    }

    public void OnDismissGuild()
    {
        AppFacade.Instance.SendNotification("view_guild_on_dismiss_guild");
    }

}
