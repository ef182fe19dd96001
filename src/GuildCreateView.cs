/*
 * Guild creation popup with a name input and a create button. Awake finds both widgets and wires
 * them in InitView. A name whose StringUtil.GetLength is within range is sent as
 * view_guild_send_create_req for GuildCreateMediator. Any other name shows a tip. Popup and fade
 * animations are guarded by the shared m_playing flag.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuildCreateView : UIView
{
    private Button m_gulidCreate;
    private InputField m_nameInput;
    public GuildCreateView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIGuildCreate");
        AppFacade.Instance.RegisterCommand("command_guild_create", typeof(GuildCreateViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_guild_create", typeof(GuildCreateViewCloseCommand));
    }

    public void SetValue_InitView(bool isJoin)
    {

    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_guild_create", this);
        m_gulidCreate = GoHelper.Get<Button>(transform, "btn_create");
        m_nameInput = GoHelper.Get<InputField>(transform, "if_input");
        // Listeners are wired here in Awake, so they are added once per view instance.
        InitView();
    }

    public override void Active()
    {
        base.Active();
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

    void InitView()
    {
        if (m_gulidCreate != null)
        {
            m_gulidCreate.onClick.AddListener(() =>
            {
                // The length check is inclusive at both ends; for example, a length of 4 or 21
                // shows the tip, while 5 through 20 sends the request.
                if (StringUtil.GetLength(m_nameInput.text) >= 5 && StringUtil.GetLength(m_nameInput.text) <= 20)
                {
                    Debug.Log("m_gulidCreate");
                    // The raw input text is sent unchanged as the notification body.
                    AppFacade.Instance.SendNotification("view_guild_send_create_req", m_nameInput.text);
                    return;
                }
                else
                {
                    TipsNoticeView.getInstance.ShowTips("請輸入大於5少於20個字的公會名字。");
                }
            });
        }

        if (m_nameInput != null)
        {
            m_nameInput.keyboardType = TouchScreenKeyboardType.Default;
            // This listener only logs the text and its measured length on each edit.
            m_nameInput.onValueChanged.AddListener((text) =>
            {
                Debug.LogFormat("m_nameInput text:{0}, size: {1}", m_nameInput.text, StringUtil.GetLength(m_nameInput.text));
            });
        }
    }
}
