/*
 * End-of-match results screen. The constructor sets the prefab path and registers the open and
 * close commands. Awake binds the title panels, the countdown and four AllResultItemView rows,
 * wires the buttons, then sends the command that registers the mediator. Active sends the init
 * notification with the view's data; the mediator answers by calling SetData for each player, and
 * each call restarts a 10-second countdown. The leave button goes to the Hall, while the replay
 * button and timeout go to the Hall with IsGameAgain set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AllResultView : UIView
{
    Button m_back;  //返回大廳
    Button m_restart;//實往再戰
    AllResultItemView m_me;//自己
    AllResultItemView m_pos_2;//左下玩家
    AllResultItemView m_pos_3;//上面玩家
    AllResultItemView m_pos_4;//左上玩家

    Text m_clock;   //倒數時間
    TimerUtil m_timerUtil;

    Transform m_winEffect;
    Transform m_loseEffect;
    Transform m_darwEffect;
    public AllResultView() : base(UIType.Normal, UIMode.HideOther, UICollider.None)
    {
        uiPath = PathUtil.GetGameUIPath("UIAllResult");
        //普通事件
        AppFacade.Instance.RegisterCommand("command_b2table_all_result", typeof(AllResultViewCommand));
        //關閉事件
        AppFacade.Instance.RegisterCommand("command_colse_b2table_all_result", typeof(AllResultViewCloseCommand));
    }

    public void SetData(enTableSite site, AllMovePlayer player)
    {
        switch (site)
        {
            case enTableSite.Face:
                if (m_pos_3 != null)
                {
                    m_pos_3.SetData(player, false);
                }
                break;
            case enTableSite.Front:
                if (m_pos_4 != null)
                {
                    m_pos_4.SetData(player, false);
                }
                break;
            case enTableSite.Me:
                if (m_me != null)
                {
                    m_me.SetData(player, true);
                }

                // Only the local player's total picks the title panel: positive shows win, zero
                // shows draw and negative shows lose, the same sign rule each row uses for its
                // sprite.
                if (player.accumulateCoin > 0)
                {
                    m_winEffect.gameObject.SetActive(true);
                    m_loseEffect.gameObject.SetActive(false);
                    m_darwEffect.gameObject.SetActive(false);
                }
                else if (player.accumulateCoin == 0)
                {
                    m_winEffect.gameObject.SetActive(false);
                    m_loseEffect.gameObject.SetActive(false);
                    m_darwEffect.gameObject.SetActive(true);
                }
                else
                {
                    m_winEffect.gameObject.SetActive(false);
                    m_loseEffect.gameObject.SetActive(true);
                    m_darwEffect.gameObject.SetActive(false);
                }

                break;
            case enTableSite.Next:
                if (m_pos_2 != null)
                {
                    m_pos_2.SetData(player, false);
                }
                break;
        }

        // This runs once per player passed in, so the countdown restarts with every row, and the
        // last call sets the final start.
        TimeOut();
    }

    public void SetWinEffect()
    {
        GameObject go1 = PathUtil.GetParticleItem("Par_WinnerEffects");

        if (go1 != null)
        {
            // Passing false to SetParent keeps local values, and local position zero puts each
            // particle at the view's origin.
            go1.transform.SetParent(this.transform, false);
            go1.transform.localPosition = Vector3.zero;
        }

        GameObject go2 = PathUtil.GetParticleItem("par_Ribbon");

        if (go2 != null)
        {
            go2.transform.SetParent(this.transform, false);
            go2.transform.localPosition = Vector3.zero;
        }
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        InitView();
        // This runs AllResultViewCommand, which registers the mediator. That must happen before
        // Active sends the init notification, or the notification has no listener.
        AppFacade.Instance.SendNotification("command_b2table_all_result", this);
    }

    public override void Active()
    {
        base.Active();
        // data is passed as the body, and the mediator reads it as List<AllMovePlayer>.
        AppFacade.Instance.SendNotification("view_b2_table_all_result_init", data);

        // m_playing blocks a second popup while an animation runs, but the init notification above
        // is still sent each time.
        if (m_playing) return;

        m_playing = true;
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
        // While a popup or fade is running, Hide returns at once and the request is dropped.
        if (m_playing) return;
        m_playing = true;

        PopupHelper.Fade(transform.Find("node_content"), delegate ()
        {
            m_playing = false;
            // The close command removes both B2TableMediator and this view's mediator before the
            // base Hide runs.
            AppFacade.Instance.SendNotification("command_colse_b2table_all_result");
            base.Hide();
        });
    }

    void InitView()
    {
        Transform tran = GoHelper.Get<Transform>(transform, "pan_all");
        m_winEffect = tran.Find("pan_title_win");
        m_loseEffect = tran.Find("pan_title_lost");
        m_darwEffect = tran.Find("pan_title_darw");

        m_clock = GoHelper.Get<Text>(transform, "txt_down");
        // The timer lives on the clock text. It is primed with 10 here, and TimeOut starts it
        // again with its second argument true.
        m_timerUtil = m_clock.gameObject.AddComponent<TimerUtil>();
        m_timerUtil.SetBegin(10, false);

        GameObject go = GoHelper.GetGo(transform, "sett_me");
        if (go != null)
        {
            m_me = GoHelper.Add<AllResultItemView>(go);
        }

        GameObject go2 = GoHelper.GetGo(transform, "sett_2");
        if (go2 != null)
        {
            m_pos_2 = GoHelper.Add<AllResultItemView>(go2);
        }

        GameObject go3 = GoHelper.GetGo(transform, "sett_3");
        if (go3 != null)
        {
            m_pos_3 = GoHelper.Add<AllResultItemView>(go3);
        }

        GameObject go4 = GoHelper.GetGo(transform, "sett_4");
        if (go4 != null)
        {
            m_pos_4 = GoHelper.Add<AllResultItemView>(go4);
        }

        RegLister();
    }

    void RegLister()
    {
        Button m_back = GoHelper.Get<Button>(transform, "btn_leave");
        if (m_back != null)
        {
            // Leave returns to the Hall without replay, while again returns with replay.
            m_back.onClick.AddListener(delegate () { GoHall(false); });
        }

        Button m_restart = GoHelper.Get<Button>(transform, "btn_again");
        if(m_restart != null)
        {
            m_restart.onClick.AddListener(delegate () { GoHall(true); });
        }
    }

    void TimeOut()
    {
        if (m_timerUtil != null)
        {
            int time = 10;
            m_timerUtil.SetFormatType(enTimerFormatType.Second);
            m_timerUtil.SetBegin(time, true);
            m_timerUtil.SecondCallback = delegate (int t) { };
            // When the countdown runs out, it acts like the replay button.
            m_timerUtil.OverCallback = delegate () { GoHall(true); };
        }
    }

    void GoHall(bool bGameAgain)
    {
        Hide();
        // The replay flag is set before the scene switch. The switch destroys this page before
        // its fade ends, so the close command that the fade would send is sent here.
        MgrHelper.GameMgr.IsGameAgain = bGameAgain;
        AppFacade.Instance.SendNotification("command_colse_b2table_all_result");
        SingleGame.Instance.ExitSingleGame();
        SceneUtil.ReplaceScene("Hall");
    }
}
