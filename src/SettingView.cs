/*
 * Popup view for the settings screen: redeem code, Google Play link, music and effect switches,
 * version, user id, help and customer-service buttons. Its constructor registers
 * SettingViewCommand, and Awake posts that command with itself, so SettingMediator exists before
 * any button can send a notification. Active then asks the mediator for account data, which comes
 * back through InitView(TouchUser, UserResResult). The show and hide animations share the
 * m_playing flag, so a second open or close during a running tween is dropped.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 设置UI界面
/// </summary>
public class SettingView : UIView
{
    private Button m_cdKeyBtn;

    private InputField m_cdKey;

    private Button m_googlePlay;

    /// <summary>
    /// Used as an on/off switch: its listener snaps any value to 0 or 1.
    /// </summary>
    private Slider m_music;

    private Slider m_sound;

    private Text m_version;

    private Text m_account;
    private Text m_uid;

    #region
    public SettingView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UISetting");
        AppFacade.Instance.RegisterCommand("command_setting", typeof(SettingViewCommand));
    }

    public void UpdateBtnState(bool interactable)
    {
        m_googlePlay.interactable = interactable;
        m_cdKeyBtn.interactable = interactable;
    }

    public void InitView(TouchUser user, UserResResult info)
    {
        if (this.m_account != null)
        {
            Debug.LogFormat("google:{0}, name:{1}", user.googleId, user.name);
            // A googleId equal to string.Empty shows the not-connected label; any other id is
            // appended to the connected label.
            if (user.googleId == string.Empty)
                m_account.text = "尚未連接";
            else
                m_account.text = "已經連接 " + user.googleId;
        }
        if (this.m_uid != null)
        {
            this.m_uid.text = string.Format("用户ID：{0}", info.uid);
        }
        // Assigning a slider value fires its onValueChanged listener when the value changes, so
        // the stored preference is posted to the mediator again.
        if (SettingUtil.GetMusic())
            m_music.value = 1;
        else
            m_music.value = 0;

        if (SettingUtil.GetSound())
            m_sound.value = 1;
        else
            m_sound.value = 0;
    }
    #endregion
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        // 初始化命令
        AppFacade.Instance.SendNotification("command_setting", this);
        // The children are resolved after the command post, and the private InitView has to come
        // after these lookups because it adds listeners to these fields.
        m_cdKeyBtn = GoHelper.Get<Button>(transform, "btn_redeem");
        m_cdKey = GoHelper.Get<InputField>(transform, "input_code");
        m_googlePlay = GoHelper.Get<Button>(transform, "btn_google");
        m_music = GoHelper.Get<Slider>(transform, "sli_music");
        m_sound = GoHelper.Get<Slider>(transform, "sli_effect");
        m_version = GoHelper.Get<Text>(transform, "txt_ver");
        m_account = GoHelper.Get<Text>(transform, "account_info");
        m_uid = GoHelper.Get<Text>(transform, "txt_user_id");
        InitView();
    }
    public override void Active()
    {
        base.Active();
        AppFacade.Instance.SendNotification("view_setting_init_view");

        // The init notification goes out even when a tween is already running; only the popup
        // animation is skipped.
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
        // base.Hide runs in the fade's completion callback, not right away.
        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
            base.Hide();
        });

        //设置按钮状态
        this.UpdateBtnState(true);
    }



    #region 私有方法
    /// <summary>
    /// 初始化UI
    /// </summary>
    private void InitView()
    {
        if (m_cdKeyBtn != null)
        {
            this.m_cdKeyBtn.onClick.AddListener(() =>
            {
                // A code shorter than two by StringUtil.GetLength, such as a single character,
                // shows a tip and sends nothing. Any longer code is sent to the mediator as raw
                // text.
                if (StringUtil.GetLength(m_cdKey.text) >= 2)
                    AppFacade.Instance.SendNotification("view_setting_code_redeem", m_cdKey.text);
                else
                {
                    var msg = "請輸入正确的CDKEY。";
                    TipsNoticeView.getInstance.ShowTips(msg);
                }
            });
        }

        if (m_cdKey != null)
        {
            m_cdKey.keyboardType = TouchScreenKeyboardType.Default;
            this.m_cdKey.onValueChanged.AddListener((string text) =>
            {
            });
        }


        if (m_googlePlay != null)
        {
            this.m_googlePlay.onClick.AddListener(() =>
            {
                Debug.Log("m_googlePlay");
                AppFacade.Instance.SendNotification("view_setting_bind_or_login");
            });
        }

        m_music.onValueChanged.AddListener((float value) =>
        {
            // The 0.55 threshold turns a drag into a switch: 0.6 snaps to 1 and sends true, while
            // 0.5 snaps to 0 and sends false. The assignment fires this listener again with the
            // snapped value, which lands in the same branch.
            if (value >= 0.55f)
            {
                m_music.value = 1;
                SettingUtil.SetMusic(true);
                AppFacade.Instance.SendNotification("view_setting_stop_bg_music", true);
            }
            else
            {
                m_music.value = 0;
                SettingUtil.SetMusic(false);
                AppFacade.Instance.SendNotification("view_setting_stop_bg_music", false);
            }
        });
        // Uses the same snapping as music, but stores the sound flag and posts the effect
        // notification.
        m_sound.onValueChanged.AddListener((float value) =>
        {
            if (value >= 0.55f)
            {
                m_sound.value = 1;
                SettingUtil.SetSound(true);
                AppFacade.Instance.SendNotification("view_setting_stop_effect", true);
            }
            else
            {
                m_sound.value = 0;
                SettingUtil.SetSound(false);
                AppFacade.Instance.SendNotification("view_setting_stop_effect", false);
            }
        });

        if (m_version != null)
            m_version.text = string.Format("當前版本 : v {0}", SettingUtil.GetResVer());

        //游戏描述
        var description = GoHelper.Get<Button>(transform, "btn_description");
        if (description != null)
        {
            description.onClick.AddListener(() =>
            {
                UIView.ShowUI<GameHelpView>();
            });
        }

        //客服
        var service_btn = GoHelper.Get<Button>(transform, "btn_service");
        if (service_btn != null)
        {
            service_btn.onClick.AddListener(() =>
            {
                SdkManager.ContactCs();
            });
        }
    }
    #endregion
}
