/*
 * The chat window opened from the hall marquee, with a public and a guild tab. ChatMediator fills
 * it: InitView with the cached public messages, UpdatePublic/UpdateGuild as messages arrive, and
 * ClearMessage plus the cache of the tab chosen. Only messages of the shown tab are added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatView : UIView
{
    Transform m_list;
    ScrollRect m_scroll;
    InputField m_input;
    Toggle m_publicTog;
    Toggle m_guildTog;

    /// <summary>
    /// True while the guild tab is shown.
    /// </summary>
    bool m_isGuild;

    public ChatView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIChat");
        AppFacade.Instance.RegisterCommand("command_chat", typeof(ChatViewCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_chat", this);

        m_scroll = GoHelper.Get<ScrollRect>(transform, "sv_chat");
        m_list = GoHelper.Get<Transform>(transform, "content_chat");
        m_input = GoHelper.Get<InputField>(transform, "input_chat");
        GoHelper.Get<Button>(transform, "btn_send").onClick.AddListener(OnClick_Send);

        m_publicTog = GoHelper.Get<Toggle>(transform, "tog_public");
        m_publicTog.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                m_isGuild = false;
                m_guildTog.isOn = false;
                AppFacade.Instance.SendNotification("view_chat_public_tog");
            }
        });
        m_guildTog = GoHelper.Get<Toggle>(transform, "tog_guild");
        m_guildTog.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                m_isGuild = true;
                m_publicTog.isOn = false;
                AppFacade.Instance.SendNotification("view_chat_guild_tog");
            }
        });
    }

    public override void Active()
    {
        base.Active();
        AppFacade.Instance.SendNotification("view_chat_init_vIew");
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), () =>
        {
            m_playing = false;
        });
    }

    public override void Hide()
    {
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
            base.Hide();
        });
    }

    /// <summary>
    /// Opens on the public tab with the given messages.
    /// </summary>
    public void InitView(UserResResult user, List<ChatNoticeRes> publicMsgs)
    {
        m_publicTog.isOn = true;
        m_isGuild = false;
        ClearMessage();
        foreach (ChatNoticeRes res in publicMsgs)
        {
            AddMessage(res, res.userProfile.uid == user.uid);
        }
    }

    public void UpdatePublic(ChatNoticeRes res, bool isMe)
    {
        if (!m_isGuild)
        {
            AddMessage(res, isMe);
        }
    }

    public void UpdateGuild(ChatNoticeRes res, bool isMe)
    {
        if (m_isGuild)
        {
            AddMessage(res, isMe);
        }
    }

    public void ClearMessage()
    {
        GoHelper.ClearChild(m_list);
    }

    void AddMessage(ChatNoticeRes res, bool isMe)
    {
        GameObject go = PathUtil.GetHallItem("item_chat");
        go.transform.SetParent(m_list, false);
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        GoHelper.Add<ChatItemView>(go).Init(res, isMe);
        if (m_scroll != null)
        {
            m_scroll.verticalNormalizedPosition = 0f;
        }
    }

    void OnClick_Send()
    {
        string message = m_input.text.Trim();
        if (message.Length == 0)
        {
            return;
        }
        m_input.text = string.Empty;
        if (m_isGuild)
        {
            AppFacade.Instance.SendNotification("view_chat_send_guild_msg_req", message);
        }
        else
        {
            AppFacade.Instance.SendNotification("view_chat_send_public_msg_req", message);
        }
    }
}
