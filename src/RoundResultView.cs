/*
 * Round-end result panel that shows up to four player rows, the table bet and a countdown clock.
 * Active sends the init notification with the view's data, and the mediator answers by calling
 * SetData, which starts an 11 second auto-hide tween and the clock and routes each player to the
 * row for that player's seat. Whichever of the clock, the tween or, when no next game follows, a
 * mask tap comes first calls Hide. Hide runs the callback chosen by SetClock and fades out, and
 * m_hide then keeps the others from hiding again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class RoundResultView : UIView
{

	RoundResultItemView m_me;
	RoundResultItemView m_pos_2;
	RoundResultItemView m_pos_3;
	RoundResultItemView m_pos_4;

    Transform m_roundResultClock;
    Transform m_allResultClock;
    Text m_clock;

    /// <summary>
    /// Set by SetClock and run once at the start of Hide: it either starts the next game or opens
    /// the all-result view.
    /// </summary>
    ClockCallBack m_callBack;
    TimerUtil m_timerUtil;

	/// <summary>
	/// True once the fade-out has finished; reset by Active so the timers of a new showing can hide
	/// the panel.
	/// </summary>
	bool m_hide = false;
	public RoundResultView()
        : base(UIType.Normal, UIMode.HideOther, UICollider.None)
    {
        uiPath = PathUtil.GetGameUIPath("UIRountReslut");
        AppFacade.Instance.RegisterCommand("comman_b2table_round_result", typeof(RoundResultViewCommand));
        AppFacade.Instance.RegisterCommand("comman_close_b2table_round_resule", typeof(RoundResultViewCloseCommand));
    }
    public void SetData(int bet,AllMovedRes res)
	{
        // Scheduled later than the clock, which starts at 10, so it acts as a fallback: if the
        // clock's hide has already completed, m_hide is true and it does nothing.
        AutoHide(11f);
        SetClock(res.nextGame);
        foreach (var item in res.players)
		{
            // The seat is worked out relative to the local player's own seat from the table
            // manager; players whose seat matches no case are not shown.
            var site = B2TableUtil.GetPlaySiteById(MgrHelper.TabelMgr.Site, item.player);
            Debug.LogFormat("name = {0}, site = {1}",item.profile.name,site);
            switch (site)
			{
				case enTableSite.Face:
					if (m_pos_3 != null)
					{
						m_pos_3.SetData(item);
					}
					break;
				case enTableSite.Front:
					if (m_pos_4 != null)
					{
						m_pos_4.SetData(item);
					}
					break;
				case enTableSite.Me:
					if(m_me!=null)
					{
						m_me.SetData(item);
					}
					break;
				case enTableSite.Next:
					if (m_pos_2 != null)
					{
						m_pos_2.SetData(item);
					}
					break;
				default:
				break;
			}
		}

        Text txt_num = GoHelper.Get<Text>(transform, "txt_price_num");
        if (txt_num != null)
        {
            txt_num.text = string.Format("{0}", bet);
        }

    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        InitView();
        AppFacade.Instance.SendNotification("comman_b2table_round_result", this);
    }

    void AutoHide(float delay) {
        Sequence seq = DOTween.Sequence();
        seq.PrependInterval(delay);
        seq.OnComplete(()=> {
            if (!m_hide) {
                Hide();
            }
        });
    }

    public override void Active()
    {
        base.Active();
        m_hide = false;
        MgrHelper.SoundMgr.PlayBgMusic("101", false);
        AppFacade.Instance.SendNotification("view_b2table_round_result_inti", data);
        // While the pop-in animation runs, m_playing is set, which also makes Hide return early
        // until the animation finishes.
        if (m_playing)
            return;
        m_playing = true;
        PopupHelper.Popup(GoHelper.Get<Transform>(transform, "node_content"), delegate ()
        {           
            m_playing = false;
        });
    }

    void SetClock(bool nextGame) {
        Button btn_mask = GoHelper.Get<Button>(transform, "img_bg_mask");
        // Listeners are cleared because SetClock runs on each SetData call and the mask button is
        // reused.
        btn_mask.onClick.RemoveAllListeners();
        Transform clockTransform = null;
        if (nextGame)
        {
            m_allResultClock.gameObject.SetActive(false);
            m_roundResultClock.gameObject.SetActive(true);
            clockTransform = m_roundResultClock;
            m_callBack = () => {
                AppFacade.Instance.SendNotification("view_b2_begin_game");
            };
            btn_mask.interactable = false;
        }
        else {
            m_allResultClock.gameObject.SetActive(true);
            m_roundResultClock.gameObject.SetActive(false);
            clockTransform = m_allResultClock;
            m_callBack = () =>
            {
                var res = data as AllMovedRes;
                UIView.ShowUI<AllResultView>(res.players);
            };
            btn_mask.interactable = true;
            btn_mask.onClick.AddListener(()=> {
                if (!m_hide) {
                    Hide();
                }                
            });
        }
        m_clock = GoHelper.Get<Text>(clockTransform, "txt_clock");
        // The countdown length handed to TimerUtil; the AutoHide delay in SetData is chosen to
        // come after it.
        AddClock(10);
    }

    void AddClock(int clocktime) {
        m_timerUtil = m_clock.gameObject.AddComponent<TimerUtil>();
        m_timerUtil.SetFormatType(enTimerFormatType.Second);
        m_timerUtil.SetBegin(clocktime, true);
        m_timerUtil.SecondCallback = (time) => {            
        };
        m_timerUtil.OverCallback = () => {
            if (!m_hide)
            {
                Hide();
            }           
        };
    }

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void Hide()
	{   
        // A hide requested while an animation is running is dropped rather than queued.
        if (m_playing) return;
        m_playing = true;
        if (m_callBack!=null) {
            // The callback runs before the fade starts, so the next game or the all-result view
            // begins while this panel is still fading.
            m_callBack();
        }
        PopupHelper.Fade(GoHelper.Get<Transform>(transform, "node_content"), delegate ()
        {
            m_playing = false;
            m_hide = true;
            base.Hide();
        });
	}

	void InitView()
	{
		GameObject me = GoHelper.GetGo(transform, "play_settlement_me");
		if (me!=null)
		{
			m_me=GoHelper.Add<RoundResultItemView>(me);
		}

		GameObject pos2 = GoHelper.GetGo(transform, "play_settlement_2");
		if (pos2 != null)
		{
			m_pos_2 = GoHelper.Add<RoundResultItemView>(pos2);
		}

		GameObject pos3 = GoHelper.GetGo(transform, "play_settlement_3");
		if (pos3 != null)
		{
			m_pos_3 = GoHelper.Add<RoundResultItemView>(pos3);
		}

		GameObject pos4 = GoHelper.GetGo(transform, "play_settlement_4");
		if (pos4 != null)
		{
			m_pos_4 = GoHelper.Add<RoundResultItemView>(pos4);
		}

        Transform transform_clock = GoHelper.Get<Transform>(transform, "node_content");       
        this.m_roundResultClock = transform_clock.Find("img_bg_clock");
        this.m_allResultClock = transform_clock.Find("img_bg_clock_2");
    }

}
