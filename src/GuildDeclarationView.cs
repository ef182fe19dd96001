/*
 * Popup for editing the guild declaration. The constructor registers its open and close commands,
 * Awake sends this view to command_guild_declaration and wires the buttons, and each Active asks
 * for command_guild_declaration_init so the mediator refills the placeholder. Confirm posts the
 * typed text as view_guild_send_update_introduction_req and closes; m_playing keeps the open and
 * close animations from overlapping.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公会宣言
/// </summary>
public class GuildDeclarationView : UIView
{
    Button m_confirm;
    Button m_cancel;
    InputField m_Input;
    Text m_worlds;
    Text m_placeholder;
    public GuildDeclarationView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIGuildDeclaration");
        AppFacade.Instance.RegisterCommand("command_guild_declaration", typeof(GuildDeclarationCommand));
        AppFacade.Instance.RegisterCommand("command_close_guild_declaration", typeof(GuildDeclarationCloseCommand));
    }
    /// <summary>
    /// 设置值
    /// </summary>
    /// <param name="introduction"></param>
    public void SetValue_InitView(string introduction)
    {
        // The null check covers an init notification that arrives before Awake has looked up the
        // placeholder.
        if (m_placeholder != null)
        {
            m_placeholder.text = introduction;
        }
    }
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_guild_declaration", this);
        m_Input = GoHelper.Get<InputField>(transform, "if_input");
        m_confirm = GoHelper.Get<Button>(transform, "btn_confirm");
        m_cancel = GoHelper.Get<Button>(transform, "btn_cancel");
        m_worlds = GoHelper.Get<Text>(transform, "txt_words");
        m_placeholder = GoHelper.Get<Text>(transform, "if_placeholder");
        InitView();
    }

    public override void Active()
    {
        base.Active();
        AppFacade.Instance.SendNotification("command_guild_declaration_init");
        // The init notification above is sent even while an animation runs; only the popup
        // animation is skipped when m_playing is set.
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

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        // A close requested while the open or close animation is still playing is dropped, not
        // queued.
        if (m_playing)
        {
            return;
        }

        m_playing = true;

        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;

            // The base hide runs only after the fade finishes, so the panel stays visible for the
            // whole animation.
            base.Hide();
        });
    }
    /// <summary>
    /// 初始化View
    /// </summary>
    private void InitView()
    {
        if (m_confirm != null)
        {
            m_confirm.onClick.AddListener(
                () =>
                {
                    Debug.Log("m_Input :" + m_Input.text);
                    // Sends the raw text, empty or not, and hides without waiting for any reply.
                    AppFacade.Instance.SendNotification("view_guild_send_update_introduction_req", m_Input.text);
                    Hide();
                });
        }
        if (m_cancel != null)
        {
            m_cancel.onClick.AddListener(
                () =>
                {
                    Hide();
                });
        }
        if (m_Input != null)
        {
            m_Input.keyboardType = TouchScreenKeyboardType.Default;

            m_Input.onValueChanged.AddListener(
                (text) =>
                {
                    SetVaLUE_Worlds(m_Input.text);
                });
        }
    }
    private void SetVaLUE_Worlds(string text)
    {
        if (m_worlds != null)
        {
            // Reads the field's current text; if GetLength returns 7, the label reads 字数限制 7/120.
            // The 120 is only displayed here.
            m_worlds.text = string.Format("字数限制 {0}/120", StringUtil.GetLength(m_Input.text));
        }
    }
}
