/*
 * Builds the main hall screen by binding buttons, badges and text widgets by child name, and
 * exposes setters that update them. On Awake the view sends "command_hall" with itself, so
 * HallViewCommand registers the chat and rank proxies and a HallMediator wrapping this view;
 * "command_close_hall" removes that mediator by name. Active sets the game state to Hall, starts
 * the background music and broadcasts a series of notifications. Each button handler plays the
 * click sound and then opens a view or starts an action.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class HallView : UIView
{
	/// <summary>
	/// Both commands are registered when the view is constructed, so they exist before Awake sends
	/// "command_hall".
	/// </summary>
	public HallView()
		: base(UIType.Fixed, UIMode.HideOther, UICollider.None)
	{
		uiPath = PathUtil.GetHallUIPath("UIMain");
		AppFacade.Instance.RegisterCommand("command_hall", typeof(HallViewCommand));
		AppFacade.Instance.RegisterCommand("command_close_hall", typeof(HallViewCloseCommand));
	}

	#region 顶部條

	private Transform m_Top;
	private Transform m_chat;
	#endregion
	#region 玩家信息

	private Text m_level;//等级
	private Image m_expBar;
	private Text m_txtExpRatio;
	private Text m_txtVipLevel;
	private Button m_vip;
	private Text m_name;
	private Image m_title;
	private Transform m_noTitle;
	private RectTransform m_messageRect;
	private Text m_messageText;
	private float m_messageTextSize;
	private bool m_isRoll;
	private Image m_avatarIcom;
	private Image m_mailImg;
	private int m_bagCurTips;
	private Text m_bagText;
	private Image m_bagImg;
	private Image m_taskImg;
	private Transform m_boonTips;
	private Text m_talkMsg;
	private Image m_socialMask;
	private Transform m_sysNotice;
	/// <summary>
	/// Shows one message for a fixed time and then calls callback. An All notice goes into the talk
	/// line for 3 seconds, with the sender's name and a colon inside a rich-text color tag. Any
	/// other type goes into the system notice panel in one color for 5 seconds, and the panel is
	/// hidden again when the time is up.
	/// </summary>
	public void RollMessage(NotiMsgVo notice, ChatCompleteCallback callback)
	{
		// 欄目 0 全部 1 世界 2 系統
		string msg = string.Empty;
		int delayTime = 3;//滚动一次时长播放n秒
		if (notice.type == enNotiType.All)
		{
			// 蓝色为用户名字，发言前面要加冒号，白色为发言内容 例如“New：保护一下牙”
			msg = string.Format("<color=#17c1f2>{0}：</color>{1}", notice.name, notice.message);
			delayTime = 3;
			// If the target widget is missing, no sequence is made and callback is not invoked.
			if (m_talkMsg != null)
			{
				m_talkMsg.text = msg;
				Sequence sequence = DOTween.Sequence();
				// An empty DOTween sequence with a prepended interval works as a delay timer:
				// OnComplete runs after delayTime seconds, for example 3 for a chat line.
				sequence.PrependInterval(delayTime);
				sequence.OnComplete(delegate { m_talkMsg.text = string.Empty; callback(); });
			}
		}
		else
		{
			msg = string.Format("<color=#F30000FF>{0}：{1}</color>", notice.name, notice.message);
			delayTime = 5;
			if (m_sysNotice != null)
			{
				m_sysNotice.gameObject.SetActive(true);
				Text msgText = GoHelper.Get<Text>(m_sysNotice, "txt_notice");
				if (msgText != null)
				{
					msgText.text = msg;
					Sequence sequence = DOTween.Sequence();
					sequence.PrependInterval(delayTime);
					sequence.OnComplete(delegate { msgText.text = string.Empty; m_sysNotice.gameObject.SetActive(false); callback(); });
				}
			}
		}
	}
	/// <summary>
	/// Only toggles the mail badge: a count above 0 shows it, and 0 or a negative count hides it.
	/// m_mailImg is not null-checked here.
	/// </summary>
	public void SetValue_MailNun(int num)
	{
		if (num > 0)
		{
			m_mailImg.gameObject.SetActive(true);
		}
		else
		{
			m_mailImg.gameObject.SetActive(false);
		}
	}

	public void SetValue_Level(int level)
	{
		if (m_level != null)
		{
			m_level.text = level.ToString();
		}
	}

	public void SetValue_Vip(int level)
	{
		if (m_vip != null)
		{
			Text txtLevel = GoHelper.Get<Text>(m_vip.transform, "txt_vip");
			txtLevel.text = string.Format("VIP{0}", level);
		}
		if (m_txtVipLevel != null)
		{
			m_txtVipLevel.text = string.Format("VIP{0}", level);
		}
	}

	public void SetValue_Avatar(int id)
	{
		if (m_avatarIcom != null)
		{
			m_avatarIcom.sprite = PathUtil.GetAvatar(id);
		}
	}

	/// <summary>
	/// Title 0 means no title, so the image is hidden and the placeholder text is shown. Any other
	/// id is mapped to an image name through NativeCache and loaded as a sprite. Only m_title is
	/// null-checked; m_noTitle is used as it is.
	/// </summary>
	public void SetValue_Title(int title)
	{
		if (m_title != null)
		{
			if (title == 0)
			{
				m_title.gameObject.SetActive(false);
				m_noTitle.gameObject.SetActive(true);
			}
			else
			{
				m_title.gameObject.SetActive(true);
				m_noTitle.gameObject.SetActive(false);
				string imgName = Singleton<NativeCache>.Instance.GetImgName(title);
				m_title.sprite = PathUtil.GetTitle(imgName);
			}
		}
	}

	public void SetValue_Bag(int num)
	{
	}

	/// <summary>
	/// The free-offer button is looked up by name on each call rather than cached, and it stays
	/// visible only while num is above 0.
	/// </summary>
	public void SetValue_Offer(int num)
	{
		Image btn = GoHelper.Get<Image>(transform, "btn_free");
		if (btn != null)
		{
			if (num > 0)
			{
				btn.gameObject.SetActive(true);
			}
			else
			{
				btn.gameObject.SetActive(false);
			}
		}
	}

	public void SetValue_Task(int num)
	{
		if (m_taskImg == null)
		{
			return;
		}
		if (num <= 0)
		{
			m_taskImg.gameObject.SetActive(false);
		}
		else
		{
			m_taskImg.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the social badge; OnClick_Social hides it again once the social view is opened.
	/// </summary>
	public void SetValue_Social()
	{
		if (m_socialMask != null)
		{
			m_socialMask.gameObject.SetActive(true);
			Debug.Log("222222222");
		}
		else
		{
			Debug.Log("11111111");
		}
	}

	public void SetValue_Boon(bool tips)
	{
		if (m_boonTips == null)
		{
			return;
		}
		m_boonTips.gameObject.SetActive(tips);
	}

	/// <summary>
	/// value is a fraction: it sets the bar fill directly, and the label shows it truncated to a
	/// whole percent, so 0.456 gives "45 %".
	/// </summary>
	public void SetValue_Exp(float value)
	{
		if (m_expBar != null)
		{
			m_expBar.fillAmount = value;
		}
		if (m_txtExpRatio != null)
		{
			m_txtExpRatio.text = string.Format("{0} %", (int)(value * 100));
		}
	}

	public void SetVaue_Name(string name)
	{
		if (m_name != null)
		{
			m_name.text = name;
		}
	}
	/// <summary>
	/// Hides or shows the top bar and the marquee together. Both fields are only assigned in Awake
	/// and are not null-checked here.
	/// </summary>
	public void HideTop(bool bHide)
	{
		m_Top.gameObject.SetActive(!bHide);
		m_chat.gameObject.SetActive(!bHide);
	}
	/// <summary>
	/// Attaches a HallAdView component to the ads container and passes it the activity list.
	/// </summary>
	public void CreateAdsItem(List<DailyActivityVo> list)
	{
		HallAdView ba = GoHelper.Add<HallAdView>(this.transform.Find("pan_right/go_ads/go_ads_view"));
		ba.InitView(list);
	}
	#endregion

	public override void Awake(GameObject go)
	{
		base.Awake(go);
		// This is sent before any widget is looked up, so the HallMediator created by
		// HallViewCommand exists while the fields below are still unassigned. During that window,
		// the setters that null-check their field do nothing.
		AppFacade.Instance.SendNotification("command_hall", this);

		m_Top = GoHelper.Get<Transform>(transform, "pan_top");
        // VIP, month card and mail are wired by hand here; the VIP button and the mail badge are
        // kept in fields for the setters, and the remaining buttons go through AddBtnEvent.
        GoHelper.Get<Button>(transform, "img_head_bg").onClick.AddListener(OnClick_Head);
		Transform trans = GoHelper.Get<Transform>(transform, "btn_vip");
		m_vip = GoHelper.Get<Button>(trans, "btn_func");
		m_vip.onClick.AddListener(OnClick_VIP);
		Transform trans2 = GoHelper.Get<Transform>(transform, "btn_card");
		Button btn_cc = GoHelper.Get<Button>(trans2, "btn_func");
		btn_cc.onClick.AddListener(OnClick_MonthCard);

		m_chat = GoHelper.Get<Transform>(transform, "img_marquee");
		m_chat.GetComponent<Button>().onClick.AddListener(OnClick_Chat);

		Transform mail = GoHelper.Get<Transform>(transform, "btn_email");
		Button btn_mail = GoHelper.Get<Button>(mail, "btn_func");
		btn_mail.onClick.AddListener(OnClick_Mail);
		// A container's "img_task" child serves as its badge; the same name is looked up under
		// mail, task, gift and friend.
		m_mailImg = GoHelper.Get<Image>(mail.transform, "img_task");
		AddBtnEvent("btn_list", OnClick_Rank);
		AddBtnEvent("btn_gift", OnClick_Gift);
		AddBtnEvent("btn_start", OnClick_GotoGame);
		AddBtnEvent("btn_coures", OnClick_GameHall);
		AddBtnEvent("btn_shop", OnClick_Store);
		AddBtnEvent("btn_task", OnClick_Task);
		AddBtnEvent("btn_bag", OnClick_Bag);
		AddBtnEvent("btn_friend", OnClick_Social);
		AddBtnEvent("btn_activty", OnClick_DailyActivity);
		AddBtnEvent("btn_face", OnClick_Emoji);
		AddBtnEvent("btn_free", OnClick_ShowOfferWall);
		AddBtnEvent("btn_more", OnClick_More);
		m_name = GoHelper.Get<Text>(transform, "text_name");
		Transform trans_lv = GoHelper.Get<Transform>(transform, "img_lvbg");
		m_expBar = GoHelper.Get<Image>(trans_lv, "img_lvload");
		m_txtExpRatio = GoHelper.Get<Text>(trans_lv, "img_num");
		Transform trans_title = GoHelper.Get<Transform>(transform, "img_title_bg");
		m_title = GoHelper.Get<Image>(trans_title, "img_title_value");
		m_noTitle = trans_title.Find("Text");
		m_avatarIcom = GoHelper.Get<Image>(transform, "img_head");
		m_level = GoHelper.Get<Text>(transform, "txt_lv_num");
		m_txtVipLevel = GoHelper.Get<Text>(transform, "txt_lv_vip");
		m_bagText = GoHelper.Get<Text>(transform, "text_bag");
		m_bagImg = GoHelper.Get<Image>(transform, "img_bag");
		// The bag text and image start hidden, and the bag tip count starts at 0.
		m_bagCurTips = 0;
		if (m_bagText != null)
		{
			m_bagText.gameObject.SetActive(false);
		}
		if (m_bagImg != null)
		{
			m_bagImg.gameObject.SetActive(false);
		}
		Transform trans_pop = GoHelper.Get<Transform>(transform, "btn_task");
		m_taskImg = GoHelper.Get<Image>(trans_pop, "img_task");
		if (m_taskImg != null)
		{
			m_taskImg.gameObject.SetActive(false);
		}
		Transform trans_gift = GoHelper.Get<Transform>(transform, "btn_gift");
		m_boonTips = GoHelper.Get<Transform>(trans_gift, "img_task");
		m_talkMsg = GoHelper.Get<Text>(transform, "txt_talk");
		if (m_talkMsg != null)
		{
			m_talkMsg.text = string.Empty;
		}
		Transform trans_social = GoHelper.Get<Transform>(transform, "btn_friend");
		m_socialMask = GoHelper.Get<Image>(trans_social, "img_task");
		if (m_socialMask != null)
		{
			m_socialMask.gameObject.SetActive(false);
		}
		m_sysNotice = GoHelper.Get<Transform>(transform, "img_bg_notice");
		if (m_sysNotice != null)
		{
			m_sysNotice.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Expects a child named strName that has its own "btn_func" child holding the Button, and adds
	/// callback to that Button's onClick.
	/// </summary>
	private void AddBtnEvent(string strName, UnityAction callback)
	{
		Transform t1 = GoHelper.Get<Transform>(transform, strName);
		Button b1 = GoHelper.Get<Button>(t1, "btn_func");
		b1.onClick.AddListener(callback);
	}

	/// <summary>
	/// Sets the game state to Hall and plays background music "10" with the loop flag set. It then
	/// sends six notifications in a fixed order for their listeners to refresh the screen.
	/// </summary>
	public override void Active()
	{
		base.Active();
		MgrHelper.GameMgr.State = enGameMgrState.Hall;

		MgrHelper.SoundMgr.PlayBgMusic("10", true);

		AppFacade.Instance.SendNotification("ui_VIEW_HALL_SEND_SYS_MSG");
		AppFacade.Instance.SendNotification("ui_view_ads");
		AppFacade.Instance.SendNotification("ui_view_task_tips_num");
		AppFacade.Instance.SendNotification("ui_hall_active");
		AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
		AppFacade.Instance.SendNotification("ui_view_hall_check_game_again");
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	public void Update()
	{
		Debug.Log("update");
	}

	public override void Hide()
	{
		base.Hide();
	}

	private void OnClick_Gift()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<BoonView>();
	}


	private void OnClick_Sign()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<SignInView>();
	}

	private void OnClick_Head()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<UserInfoView>();
	}


	private void OnClick_VIP()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<VipView>();
	}

	private void OnClick_MonthCard()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<MonthCardView>();
	}

	private void OnClick_Chat()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<ChatView>();
	}
	private void OnClick_Mail()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<MailView>();
	}
	/// <summary>
	/// Besides opening the zone selector, this starts a lobby server login through LobbyProxy.
	/// </summary>
	private void OnClick_GameHall()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<SelectZoneView>();
		Debug.LogFormat("OnClick_GameHall {0}_{1}", UnityEngine.Random.Range(0, 100), TimeUtil.GetUtcTime());
		LobbyProxy aProxy1 = AppFacade.Instance.RetrieveProxy(LobbyProxy.NAME) as LobbyProxy;
		aProxy1.TryLoginLobbyServer();
	}

	/// <summary>
	/// Opens no view itself; it only sends "ui_view_quick_play" for a listener to act on.
	/// </summary>
	private void OnClick_GotoGame()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		AppFacade.Instance.SendNotification("ui_view_quick_play");
	}
	private void OnClick_DailyActivity()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<DailyActivityView>();
	}

	private void OnClick_Store()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<StoreView>(StoreTab.Purchase);
	}

	private void OnClick_Task()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<TaskView>();
	}

	private void OnClick_Bag()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<BagView>();
	}

	private void OnClick_Social()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<SocialView>();
		if (m_socialMask != null)
		{
			m_socialMask.gameObject.SetActive(false);
		}
	}
	private void OnClick_Rank()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<RankView>();
	}

	private void OnClick_More()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		ShowUI<SettingView>();
	}

	private void OnClick_Emoji()
	{
		MgrHelper.SoundMgr.PlayOnClick();

		ShowUI<StickerView>();
	}

	private void OnClick_ShowOfferWall()
	{
		MgrHelper.SoundMgr.PlayOnClick();
		SdkManager.ShowOfferWall();
	}
}

/// <summary>
/// Registers the proxies the hall needs and a HallMediator for the view passed as the body. The
/// body is cast with as, so a body of another type gives the mediator null.
/// </summary>
public class HallViewCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		var facade = AppFacade.Instance;
		facade.RegisterProxy(new ChatProxy());
		facade.RegisterProxy(new RankProxy());
		HallView hallView = noti.Body as HallView;
		facade.RegisterMediator(new HallMediator(hallView));
	}
}

/// <summary>
/// Removal is by the string name "HallMediator", which has to match the name that mediator
/// registers under.
/// </summary>
public class HallViewCloseCommand : SimpleCommand
{
	public override void Execute(INotification noti)
	{
		var facade = AppFacade.Instance;
		facade.RemoveMediator("HallMediator");
	}
}
