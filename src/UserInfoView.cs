/*
 * Popup view showing the current user's profile: avatar, name, country flag, guild, level and exp
 * bar, currencies, title, game stats and a list of six buff entries. Awake looks up each widget by
 * child name and wires three buttons. Active then asks for data through view_user_info_set_data,
 * and the mediator answers by calling the public SetValue_ methods. Opening and closing run
 * through PopupHelper animations guarded by m_playing, so Active and Hide never start a second
 * animation while one is running. The AI auto buff entry raises a notification back to the
 * mediator when clicked.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoView : UIView
{
	Image m_avatarFlag;
	Text m_avatarName;
	Text m_avatarGuildName;
	Image m_avatarIcom;

	Text m_infoVipTest;
	Text m_infoLvevl;
	Text m_infoExpValue;
	Image m_infoExpBar;
	Image m_infoTitle;
	Text m_infoGiftPoint;
	Text m_infoGem;
	Text m_infoCoin;

	Text m_stateLast100WinRate;
	Text m_stateWinCount;
	Text m_stateLoseCount;
    Text m_stateDrawCount;
    Text m_stateDisconnectCount;

	/// <summary>
	/// Parent that SetValue_InfoBuff empties and refills with buff entries on every data update.
	/// </summary>
	Transform m_buffContent;

    /// <summary>
    /// Sets the hall UI path and registers both commands. Awake later sends command_user_info, so
    /// that command must already be registered by then.
    /// </summary>
    public UserInfoView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIUserInfo");
        AppFacade.Instance.RegisterCommand("command_user_info", typeof(UserInfoViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_user_info", typeof(UserInfoViewCloseCommand));
    }

    #region set data

    public void SetValue_Name(UserResResult info)
    {
        m_avatarName.text = info.name;
    }

    public void SetValue_Avatar(int id)
    {
        // Unity's bool check on the Image is false before Awake has looked it up, so an early
        // avatar update is skipped instead of throwing.
        if (m_avatarIcom)
        {
            m_avatarIcom.sprite = PathUtil.GetAvatar(id);
        }
    }

    public void SetValue_CountyFlag(string country)
    {
        m_avatarFlag.sprite = PathUtil.GetFlag( Singleton<NativeCache>.Instance.GetCountryImage(country));
    }

    /// <summary>
    /// Title ids above zero are mapped to an image name through NativeCache and shown; zero or a
    /// negative id hides the title image.
    /// </summary>
    public void SetValue_Title(int title)
    {
        if (title > 0)
        {
            string titleImageName = Singleton<NativeCache>.Instance.GetImgName(title);
            m_infoTitle.sprite = PathUtil.GetTitle(titleImageName);
            m_infoTitle.gameObject.SetActive(true);
        }
        else
        {
            m_infoTitle.gameObject.SetActive(false);
        }  
    }

    public void SetValue_Vip()
    {
    }

    /// <summary>
    /// Writes the four sections in order. The title is set inside SetValue_InfoUser, and the buff
    /// list is rebuilt from scratch on each call.
    /// </summary>
    public void SetValue_UserInfo(UserResResult info,int expLevelMax)
    {
        SetValue_InfoAvatar(info);
        SetValue_InfoState(info);
        SetValue_InfoUser(info, expLevelMax);
        SetValue_InfoBuff(info);
    }

    public void SetValue_GuildName(string guildName)
    {
        m_avatarGuildName.text = guildName;
    }

    #endregion
    #region ui function

    public override void Awake(GameObject go)
	{
		base.Awake (go);
        // The command registered in the constructor receives this view as the notification body.
        AppFacade.Instance.SendNotification("command_user_info", this);

		GoHelper.Get<Button>(transform, "btn_modfiy_info").onClick.AddListener (OnClick_MonfiyInfo);
		GoHelper.Get<Button>(transform, "btn_vip_center").onClick.AddListener (OnClick_GotoVip);
		GoHelper.Get<Button>(transform, "btn_change_title").onClick.AddListener (OnClick_ChangeTitle);

		m_avatarFlag = GoHelper.Get<Image>(transform, "img_flag");
		m_avatarName = GoHelper.Get<Text>(transform, "txt_name");
		m_avatarGuildName = GoHelper.Get<Text>(transform, "txt_guild_name");
		m_avatarIcom = GoHelper.Get<Image>(transform, "img_head");

		m_infoLvevl = GoHelper.Get<Text>(transform, "txt_levele");
		m_infoExpValue = GoHelper.Get<Text>(transform, "txt_exp");
		m_infoExpBar = GoHelper.Get<Image>(transform, "img_lv_bar");
		m_infoTitle = GoHelper.Get<Image>(transform, "img_title_value");
		m_infoVipTest = GoHelper.Get<Text>(transform, "img_vip_num");
		m_infoGiftPoint = GoHelper.Get<Text>(transform, "txt_char");
		m_infoGem = GoHelper.Get<Text>(transform, "txt_top_gem");
		m_infoCoin = GoHelper.Get<Text>(transform, "txt_top_coin");

		m_stateLast100WinRate = GoHelper.Get<Text>(transform, "txt_last_100_win_rate");
		m_stateWinCount = GoHelper.Get<Text>(transform, "txt_win");
		m_stateLoseCount = GoHelper.Get<Text>(transform, "txt_lose");
        m_stateDrawCount = GoHelper.Get<Text>(transform, "txt_draw");
        m_stateDisconnectCount = GoHelper.Get<Text>(transform, "txt_leave");
        m_buffContent = GoHelper.Get<Transform>(transform, "buff_content");
    }

    public override void Active()
    {
        base.Active();
        // Data is requested on every activation, even when an animation is already running and the
        // guard below returns early.
        AppFacade.Instance.SendNotification("view_user_info_set_data");
        if (m_playing) { return;}
        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), () => { m_playing = false;});
    }

    public override void Refresh()
    {
        base.Refresh();
    }


	/// <summary>
	/// While any popup animation is running, this returns without hiding, so a close request made
	/// during opening is dropped. Otherwise base.Hide runs only after the fade finishes.
	/// </summary>
	public override void Hide()
    {
        if (m_playing) { return; }
        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), () => { m_playing = false; base.Hide(); });
    }

    /// <summary>
    /// Uses the same guard as Hide. The callback runs after base.Hide and never runs if the call is
    /// dropped because an animation is playing.
    /// </summary>
    public void Hide(TweenCallback callback)
    {
        if (m_playing) { return; }
        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), () => { m_playing = false; base.Hide(); callback(); });
    }

    #endregion

    #region click event

    void OnClick_MonfiyInfo()
	{
        UIView.ShowUI<ModifyUserInfoView>();
	}

	/// <summary>
	/// Fades this popup out first and opens VipView only once it is hidden.
	/// </summary>
	void OnClick_GotoVip()
	{
        Hide(() => {
            UIView.ShowUI<VipView>();
        });
	}

    void OnClick_ChangeTitle()
    {
        UIView.ShowUI<ChangeTitleView>();
    }

    #endregion

    #region set value

    void SetValue_InfoAvatar(UserResResult info)
	{
		SetValue_Name (info);
        SetValue_CountyFlag(info.country);
        SetValue_Avatar (info.avatar);
	}

    void SetValue_InfoUser(UserResResult info, int expLevelMax)
    {
        m_infoLvevl.text = info.level.ToString();
        m_infoExpValue.text = string.Format("{0}/{1}", info.exp, expLevelMax);
        // The ratio needs both values positive, which also avoids dividing by zero. For example,
        // exp 30 with max 120 gives 0.25, while exp 0 or max 0 gives 0.01, a thin sliver instead
        // of an empty bar. Unity clamps fillAmount to 0..1, so exp above max shows a full bar.
        m_infoExpBar.fillAmount = info.exp > 0 && expLevelMax > 0 ? (float)info.exp / expLevelMax : 0.01f;
        m_infoVipTest.text = "VIP" + info.vip.ToString();
        m_infoGiftPoint.text = info.giftPoint.ToString();
        m_infoGem.text = info.gem.ToString();
        m_infoCoin.text = info.coin.ToString();
		SetValue_Title (info.title);
    }

	void SetValue_InfoState(UserResResult info)
    {
        // Stats are written only when gameStat exists; otherwise the labels keep whatever they
        // showed before.
        if (info != null && info.gameStat!=null)
        {
            m_stateLast100WinRate.text = "最近勝率:"+info.gameStat.last100WinRate.ToString() + "%";
            m_stateWinCount.text = info.gameStat.winCount.ToString();
            m_stateLoseCount.text = info.gameStat.loseCount.ToString();
            m_stateDrawCount.text = info.gameStat.drawCount.ToString();
            m_stateDisconnectCount.text = info.gameStat.disconnectCount.ToString();
        }
    }

    /// <summary>
    /// Rebuilds the buff list. It clears m_buffContent, then creates six item_buff entries for VIP,
    /// month card, doubleExp, countCard, historyRecord and highLevelAiAuto. Each entry goes into
    /// makeList when active or disList when not, and inactive entries are greyed rather than
    /// hidden.
    /// </summary>
    void SetValue_InfoBuff(UserResResult info)
    {
        GoHelper.ClearChild(m_buffContent);

        // One time value from TimeUtil.GetUtcTime is compared with every deadline, so all entries
        // are judged against the same instant.
        int time = TimeUtil.GetUtcTime();
        List<Transform> makeList = new List<Transform>();
        List<Transform> disList = new List<Transform>();

        //vip
        Transform trans_vip = PathUtil.GetHallItem("item_buff").transform;
        Image img_vip = GoHelper.Get<Image>(trans_vip, "img_icon");
        img_vip.sprite = PathUtil.GetImage("but_2");
        Text vip_name = GoHelper.Get<Text>(trans_vip, "txt_name");
        vip_name.text = "VIP特權";
        Text txt_vip_states = GoHelper.Get<Text>(trans_vip, "txt_state");
        // Any VIP level above zero counts as active. Level 0 greys the icon and name and hides the
        // state text.
        if (info.vip > 0)
        {
            txt_vip_states.text = "生效中";
            makeList.Add(trans_vip);
        }
        else
        {
            img_vip.material = PathUtil.GetGrayMaterial();
            vip_name.color = ColorUtil.GetColor(enColor.enGray);
            txt_vip_states.gameObject.SetActive(false);
            disList.Add(trans_vip);
        }

        //月卡
        Transform trans_month = PathUtil.GetHallItem("item_buff").transform;
        Image img_month = GoHelper.Get<Image>(trans_month, "img_icon");
        img_month.sprite = PathUtil.GetImage("but_1");
        Text text_month_name = GoHelper.Get<Text>(trans_month, "txt_name");
        text_month_name.text = "月卡";
        Text text_month_states = GoHelper.Get<Text>(trans_month, "txt_state");
        // The card is active only while the time is strictly before monthCardEndDateline. The day
        // text is computed from the end timestamp itself, not from the remaining seconds as the
        // entries below do.
        if (time < info.monthCardEndDateline)
        {

            string day = string.Format("{0}天", TimeUtil.TimeStamp2Day(info.monthCardEndDateline));
            text_month_states.text = day;
            makeList.Add(trans_month);
        }
        else
        {
            img_month.material = PathUtil.GetGrayMaterial();
            text_month_name.color = ColorUtil.GetColor(enColor.enGray);
            text_month_states.gameObject.SetActive(false);
            disList.Add(trans_month);
        }

        //双倍经验
        Transform trans_5 = PathUtil.GetHallItem("item_buff").transform;
        Image img_5 = GoHelper.Get<Image>(trans_5, "img_icon");
        img_5.sprite = PathUtil.GetImage("but_3");
        Text txt_name_5 = GoHelper.Get<Text>(trans_5, "txt_name");
        txt_name_5.text = "雙倍經驗";
        Text txt_states_5 = GoHelper.Get<Text>(trans_5, "txt_state");
        // Remaining seconds are the deadline minus the time. For example, deadline 5000 and time
        // 1400 pass 3600 to GetLastTimeRoughDesc. A deadline equal to the time already counts as
        // expired.
        if (time < info.buff.doubleExp)
        {

            string day = TimeUtil.GetLastTimeRoughDesc(info.buff.doubleExp-time);
            txt_states_5.text = string.Format("{0}后過期", day);
            makeList.Add(trans_5);
        }
        else
        {
            img_5.material = PathUtil.GetGrayMaterial();
            txt_name_5.color = ColorUtil.GetColor(enColor.enGray);
            txt_states_5.gameObject.SetActive(false);
            disList.Add(trans_5);
        }

        //计牌器
        Transform trans_4 = PathUtil.GetHallItem("item_buff").transform;
        Image img_4 = GoHelper.Get<Image>(trans_4, "img_icon");
        img_4.sprite = PathUtil.GetImage("but_4");
        Text txt_name_4 = GoHelper.Get<Text>(trans_4, "txt_name");
        txt_name_4.text = "計牌器";
        Text txt_states_4 = GoHelper.Get<Text>(trans_4, "txt_state");
        if (time < info.buff.countCard)
        {

            string day = TimeUtil.GetLastTimeRoughDesc(info.buff.countCard - time);
            txt_states_4.text = day;
            makeList.Add(trans_4);
        }
        else
        {
            img_4.material = PathUtil.GetGrayMaterial();
            txt_name_4.color = ColorUtil.GetColor(enColor.enGray);
            txt_states_4.gameObject.SetActive(false);
            disList.Add(trans_4);
        }

        //历史记录器
        Transform trans_3 = PathUtil.GetHallItem("item_buff").transform;
        Image img_3 = GoHelper.Get<Image>(trans_3, "img_icon");
        img_3.sprite = PathUtil.GetImage("but_5");
        Text txt_name_3 = GoHelper.Get<Text>(trans_3, "txt_name");
        txt_name_3.text = "歷史記錄器";
        Text txt_states_3 = GoHelper.Get<Text>(trans_3, "txt_state");
        if (time < info.buff.historyRecord)
        {

            string day = TimeUtil.GetLastTimeRoughDesc(info.buff.historyRecord - time);
            txt_states_3.text = day;
            makeList.Add(trans_3);
        }
        else
        {
            img_3.material = PathUtil.GetGrayMaterial();
            txt_name_3.color = ColorUtil.GetColor(enColor.enGray);
            txt_states_3.gameObject.SetActive(false);
            disList.Add(trans_3);
        }

        //高阶代打
        Transform trans_6 = PathUtil.GetHallItem("item_buff").transform;
        Image img_6 = GoHelper.Get<Image>(trans_6, "img_icon");
        img_6.sprite = PathUtil.GetImage("but_6");
        Text txt_name_6 = GoHelper.Get<Text>(trans_6, "txt_name");
        txt_name_6.text = "高階代打";

        Text txt_states_6 = GoHelper.Get<Text>(trans_6, "txt_state");
        // A positive count shows the remaining matches and makes the entry clickable. Existing
        // listeners are cleared first, so a click only sends view_user_buff_click_ai_auto, which
        // the mediator turns into a toggle request.
        if (info.buff.highLevelAiAuto > 0)
        {
            txt_states_6.text = string.Format("剩餘{0}場", info.buff.highLevelAiAuto);
            UnityEngine.UI.Button btn = trans_6.GetComponent<UnityEngine.UI.Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => { 
                AppFacade.Instance.SendNotification("view_user_buff_click_ai_auto");
            });
        }
        else
        {

            txt_states_6.gameObject.SetActive(false);
        }


        // Greying here follows a different rule from the other entries: the entry is inactive when
        // either the flag is off or no matches remain. For example, 3 matches with the flag off
        // shows the remaining count in grey and stays clickable, so a click can switch it on.
        if (info.useHighLevelAiAuto == false || info.buff.highLevelAiAuto <=0)
        {
            img_6.material = PathUtil.GetGrayMaterial();
            txt_name_6.color = ColorUtil.GetColor(enColor.enGray);
            txt_states_6.color = ColorUtil.GetColor(enColor.enGray);
            disList.Add(trans_6);
        }
        else
        {
            makeList.Add(trans_6);
        }
       

        // SetParent appends each item as the last child, so every active entry lands ahead of
        // every inactive one. Position and scale are reset to the origin and unit scale after
        // reparenting.
        foreach (Transform val in makeList)
        {
            val.gameObject.SetActive(true);
            val.SetParent(m_buffContent);
            val.localPosition = Vector3.zero;
            val.localScale = Vector3.one;
        }

        foreach (Transform val in disList)
        {
            val.gameObject.SetActive(true);
            val.SetParent(m_buffContent);
            val.localPosition = Vector3.zero;
            val.localScale = Vector3.one;
        }
    }

    #endregion
}
