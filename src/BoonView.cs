/*
 * Drives a pop-up with three daily reward panels (sign-in, timed login gift and online-time gift),
 * each drawn in colour or gray according to its state. The constructor registers the open and
 * close commands. Awake then sends "command_boon" with the view as body, so BoonViewCommand wraps
 * the view in a BoonMediator. Active sends "view_boon_set_data", and each SetItem_ method repaints
 * one panel from the values it is given. Active and Hide share the m_playing flag, so an open or
 * close animation is not started while one is already running.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// 摇钱树界面
/// </summary>
public class BoonView : UIView
{
	/// <summary>
	/// Root of the sign-in panel; its button, tip text and icon are looked up under it in Awake.
	/// </summary>
	private Transform m_itemSign; //签到 奖励
	private Button m_btnSign;
	private Text m_txtSignTips;
	private Image m_imgSignIcon;

	/// <summary>
	/// Root of the login-gift panel; its button, time title, time range and status text are found
	/// under it.
	/// </summary>
	private Transform m_itemLogin; //登陆 奖励
	private Button m_btnLogin;
	private Text m_txtLoginTimeTitle;
	private Text m_txtLoginTime;
	private Text m_txtLoginRewardState;

	/// <summary>
	/// Root of the online-time panel, holding the claim button, countdown text, progress bar,
	/// reward line and VIP line.
	/// </summary>
	private Transform m_itemOnline; //线上 奖励
	private Button m_btnOnlineReward;
	private Text m_txtOnlineLeftTime;
	private Slider m_sliOnlineTimeBar;
	private Text m_txtOnlineReward;
	private Text m_txtOnlineVipBenefit;

	/// <summary>
	/// Registering in the constructor puts the commands in place before Awake sends "command_boon".
	/// </summary>
	public BoonView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
	{
		uiPath = PathUtil.GetHallUIPath("UIBoon");
		AppFacade.Instance.RegisterCommand("command_boon", typeof(BoonViewCommand));
		AppFacade.Instance.RegisterCommand("command_close_boon", typeof(BoonViewCloseCommand));
	}
	public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_boon", this);
        // Child paths are resolved relative to each panel root, so names such as "txt_line2",
        // "img_icon" and "img_title" can repeat across panels.
        m_itemSign = GoHelper.Get<Transform>(transform, "item_sign");
        m_btnSign = GoHelper.Get<Button>(m_itemSign, "btn_sign");
        m_txtSignTips = GoHelper.Get<Text>(m_itemSign, "txt_line2");
        m_imgSignIcon = GoHelper.Get<Image>(m_itemSign, "img_icon");

        m_itemLogin = GoHelper.Get<Transform>(transform, "item_login");
        m_btnLogin = GoHelper.Get<Button>(m_itemLogin, "btn_logingift");
        m_txtLoginTimeTitle = GoHelper.Get<Text>(m_itemLogin, "txt_time_desc");
        m_txtLoginTime = GoHelper.Get<Text>(m_itemLogin, "txt_time");
        m_txtLoginRewardState = GoHelper.Get<Text>(m_itemLogin, "txt_line2");

        m_itemOnline = GoHelper.Get<Transform>(transform, "item_online");
        m_btnOnlineReward = GoHelper.Get<Button>(m_itemOnline, "btn_onlinegift");
        m_txtOnlineLeftTime = GoHelper.Get<Text>(m_itemOnline, "txt_desc");
        m_txtOnlineReward = GoHelper.Get<Text>(m_itemOnline, "txt_line2");
        m_txtOnlineVipBenefit = GoHelper.Get<Text>(m_itemOnline, "txt_line1");
        m_sliOnlineTimeBar = GoHelper.Get<Slider>(m_itemOnline, "sli_time");
    }

    public override void Active()
    {
        base.Active();
        // The data request is sent on every activation, even when the open animation is skipped
        // below.
        AppFacade.Instance.SendNotification("view_boon_set_data");
        // While a pop or fade animation is still running, the open animation is not restarted.
        if (m_playing)
        {
            return;
        }
        m_playing = true;

        // The flag is cleared only by the completion callback, so Hide stays blocked until the pop
        // finishes.
        PopupHelper.Popup(transform.Find("node_content"), delegate ()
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
        // A Hide call made during a running animation is dropped rather than queued, so the view
        // stays open.
        if (m_playing)
        {
            return;
        }
        m_playing = true;
        // base.Hide runs inside the fade callback, so the view is hidden only after the fade
        // completes.
        PopupHelper.Fade(transform.Find("node_content"), delegate ()
        {
            m_playing = false;
            base.Hide();
        });
    }

    /// <summary>
    /// When bRewardAble is true, the default materials and the "unget" tip are shown; when false,
    /// the button, icon and title frame are grayed and the "got" tip is shown. In both cases the
    /// button opens SignInView.
    /// </summary>
    public void SetItem_Sign(bool bRewardAble)
    {
        Image itemIconFarme = GoHelper.Get<Image>(m_itemSign, "img_title");

        // Clearing first keeps repeated calls from stacking duplicate click handlers; the other
        // SetItem_ methods do the same.
        m_btnSign.onClick.RemoveAllListeners();
        m_btnSign.onClick.AddListener(() =>
        {
            UIView.ShowUI<SignInView>();
        });

        Image btnIcon = m_btnSign.GetComponent<Image>();
        // A null material restores the Image's default rendering, while the gray material marks
        // the reward as taken.
        btnIcon.material = bRewardAble ? null : PathUtil.GetGrayMaterial();
        m_txtSignTips.text = bRewardAble ? StringUtil.GetI18nText("txt_boon_sign_unget") : StringUtil.GetI18nText("txt_boon_sign_got");
        m_imgSignIcon.material = bRewardAble ? null : PathUtil.GetGrayMaterial();
        itemIconFarme.material = bRewardAble ? null : PathUtil.GetGrayMaterial();
    }

    /// <summary>
    /// When bCanGet is true the panel is claimable; when false it is grayed and shows the window
    /// from startTime to endTime.
    /// </summary>
    public void SetItem_Login(bool bCanGet, DateTime startTime, DateTime endTime)
    {
        Image iconLogin = m_btnLogin.GetComponent<Image>();
        Image itemIconFarme = GoHelper.Get<Image>(m_itemLogin, "img_title");
        Image loginIcon = GoHelper.Get<Image>(m_itemLogin, "img_icon");
        m_btnLogin.onClick.RemoveAllListeners();
        if (bCanGet)
        {
            iconLogin.material = null;
            itemIconFarme.material = null;
            loginIcon.material = null;

            // Re-enabled here because the claim click below disables the button until the next
            // repaint.
            m_btnLogin.interactable = true;
            m_txtLoginTimeTitle.text = StringUtil.GetI18nText("txt_boon_login_unget");
            // The time range is shown only in the not-claimable branch.
            m_txtLoginTime.gameObject.SetActive(false);
            m_txtLoginRewardState.text = "可領取";
            m_txtLoginRewardState.color = ColorUtil.GetColor(enColor.enGreen);

            m_btnLogin.onClick.AddListener(() =>
            {
                // 防止快速点击领取签到
                m_btnLogin.interactable = false;
                AppFacade.Instance.SendNotification("view_boon_reward_login");
            });
        }
        else
        {
            iconLogin.material = PathUtil.GetGrayMaterial();
            itemIconFarme.material = PathUtil.GetGrayMaterial();
            loginIcon.material = PathUtil.GetGrayMaterial();

            m_btnLogin.interactable = true;
            m_txtLoginTimeTitle.text = StringUtil.GetI18nText("txt_boon_login_got");
            m_txtLoginTime.gameObject.SetActive(true);
            m_txtLoginRewardState.text = "已領取";
            m_txtLoginRewardState.color = ColorUtil.GetColor(enColor.enRed);
            // Uses a 24-hour clock with the dates ignored; for example, 8:00 and 10:30 give
            // "08:00-10:30".
            m_txtLoginTime.text = startTime.ToString("HH:mm") + "-" + endTime.ToString("HH:mm");
            m_btnLogin.onClick.AddListener(() =>
            {
                TipsNoticeView.getInstance.ShowTips("還沒到領取時間哦~");
            });
        }
    }

    /// <summary>
    /// Has three states. allGot grays everything and hides the bar and timer. A time of zero or
    /// less makes the gift claimable. A positive time starts a countdown that calls this method
    /// again with time 0 when it ends. Only rewardList[0] is shown, and an empty list leaves the
    /// previous reward text in place.
    /// </summary>
    public void SetItem_Online(int time, int maxTime, bool allGot, List<RewardCfgVo> rewardList)
    {
        // The button is re-enabled because a claim click disables it, and the slider is made
        // display-only so the player cannot drag it.
        m_btnOnlineReward.interactable = true;
        m_sliOnlineTimeBar.interactable = false;
        Image btnIcon = m_btnOnlineReward.GetComponent<Image>();
        Image itemIconFarme = GoHelper.Get<Image>(m_itemOnline, "img_title");
        Image o_Icon = GoHelper.Get<Image>(m_itemOnline, "img_icon");
        m_btnOnlineReward.onClick.RemoveAllListeners();

        if (allGot)
        {
            btnIcon.material = PathUtil.GetGrayMaterial();
            itemIconFarme.material = PathUtil.GetGrayMaterial();
            o_Icon.material = PathUtil.GetGrayMaterial();

            m_txtOnlineVipBenefit.gameObject.SetActive(false);
            m_txtOnlineLeftTime.gameObject.SetActive(false);
            m_txtOnlineReward.text = StringUtil.GetI18nText("txt_boon_online_finish");
            m_btnOnlineReward.onClick.AddListener(() =>
            {
                TipsNoticeView.getInstance.ShowTips("今天已全部領取完~");
            });
            m_sliOnlineTimeBar.gameObject.SetActive(false);
        }
        else
        {
            m_sliOnlineTimeBar.gameObject.SetActive(true);
            if (time <= 0)
            {
                btnIcon.material = null;
                itemIconFarme.material = null;
                o_Icon.material = null;
                m_sliOnlineTimeBar.value = 1;
                m_txtOnlineLeftTime.gameObject.SetActive(false);

                // The reward reads as item name, "×", quantity; for example, a name and quantity
                // 500 give "name×500".
                if (rewardList.Count > 0)
                {
                    RewardCfgVo rVo = rewardList[0];
                    ItemGeneralVo cfg = ItemUtil.GetItemGeneralVo(rVo);
                    m_txtOnlineReward.text = cfg.Name + "×" + rVo.quantity;
                }
                UserProxy m_aUserProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                var myLevel = m_aUserProxy.UserInfo.vip;
                // VIP 9 and above gets the level-9 line, 7 and 8 get the level-7 line, and lower
                // levels get none; the >= 9 check must come first because 9 also passes >= 7.
                if (myLevel >= 9)
                {
                    m_txtOnlineVipBenefit.gameObject.SetActive(true);
                    m_txtOnlineVipBenefit.text = StringUtil.GetI18nText("txt_boon_online_vip_benefit_9");
                }
                else if (myLevel >= 7)
                {
                    m_txtOnlineVipBenefit.gameObject.SetActive(true);
                    m_txtOnlineVipBenefit.text = StringUtil.GetI18nText("txt_boon_online_vip_benefit_7");
                }
                else
                {
                    m_txtOnlineVipBenefit.gameObject.SetActive(false);
                }
                m_btnOnlineReward.onClick.AddListener(() =>
                {
                    // Disabled on click so repeated taps cannot fire more claim requests until a
                    // repaint re-enables the button.
                    m_btnOnlineReward.interactable = false;
                    AppFacade.Instance.SendNotification("view_boon_reward_online");
                });
            }
            else
            {
                btnIcon.material = PathUtil.GetGrayMaterial();
                itemIconFarme.material = PathUtil.GetGrayMaterial();
                o_Icon.material = PathUtil.GetGrayMaterial();
                // Progress is the elapsed share of maxTime: maxTime 600 and time 150 give 450/600
                // = 0.75. A maxTime of 0 shows a full bar instead of dividing by zero.
                m_sliOnlineTimeBar.value = maxTime == 0 ? 1 : (float)(maxTime - time) / (float)maxTime;
                m_txtOnlineVipBenefit.gameObject.SetActive(false);
                if (rewardList.Count > 0)
                {
                    RewardCfgVo rVo = rewardList[0];
                    var cfg = ItemUtil.GetItemGeneralVo(rVo);
                    var itemCfg = cfg.Name + "×" + rVo.quantity;
                    m_txtOnlineReward.text = String.Format(StringUtil.GetI18nText("txt_boon_online_next_tips"), itemCfg);
                }
                m_txtOnlineLeftTime.gameObject.SetActive(true);

                m_txtOnlineLeftTime.text = time.ToString();
                // The timer component is reused across calls, and the callbacks are assigned with
                // = rather than +=, so each call replaces the previous ones and only the latest
                // maxTime and reward list are used.
                TimerUtil t = m_txtOnlineLeftTime.GetComponent<TimerUtil>();
                if (t == null)
                {
                    t = m_txtOnlineLeftTime.gameObject.AddComponent<TimerUtil>();
                }
                t.SecondCallback = delegate (int second)
                {
                    m_sliOnlineTimeBar.value = maxTime == 0 ? 1 : (float)(maxTime - second) / (float)maxTime;
                };
                // When the countdown ends, the panel is repainted as claimable by calling this
                // method with time 0 and the same maxTime, allGot and list.
                t.OverCallback = delegate ()
                {
                    SetItem_Online(0, maxTime, allGot, rewardList);
                };
                t.SetBegin(time, true);

                m_btnOnlineReward.onClick.AddListener(() =>
                {
                    TipsNoticeView.getInstance.ShowTips("還沒到領取時間哦~");
                });
            }
        }
    }
}
/// <summary>
/// 摇钱树界面命令
/// </summary>
public class BoonViewCommand : SimpleCommand
{
    /// <summary>
    /// Runs on the "command_boon" notification from BoonView.Awake; if the body is not a BoonView,
    /// the as-cast yields null and the mediator gets no view.
    /// </summary>
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->BoonViewCommand.Execute()");
        BoonView mainView = noti.Body as BoonView;
        // 创建[系统函数]中介者实例
        AppFacade.Instance.RegisterMediator(new BoonMediator(mainView));

    }
}

/// <summary>
/// 关闭界面命令
/// </summary>
public class BoonViewCloseCommand : SimpleCommand
{
    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->BoonViewCloseCommand.Execute()");
        // Removal is by name, so this string has to equal the name the BoonMediator was registered
        // under.
        AppFacade.Instance.RemoveMediator("BoonMediator");
    }
}
