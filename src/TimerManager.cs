//------------------------------------------------
// TimerManager
//
//------------------------------------------------
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs per frame. It ticks NetHelper and SingleGame, sends the boom-tips notification after every
/// ten-second gap, and sends the reset notification on each frame that IsResetGameTime reports
/// true.
/// </summary>
public class TimerManager : Manager {

    int m_lastBoomTipsTime = TimeUtil.GetUtcTime();

    void Awake() { Init(); }
    private void Start() { }

	void Update ()
    {
        //爆点
        int time = TimeUtil.GetUtcTime();
        // The comparison is strict, so with a last time of 100 a time of 110 does not fire and 111
        // does. Sending then moves the baseline forward.
        if (time > m_lastBoomTipsTime + 10)
        {
            m_lastBoomTipsTime = time;
            AppFacade.Instance.SendNotification(MsgConst.UI_VIEW_BOON_TIPS_NUM);
        }

        NetHelper.Instance.Update();
        SingleGame.Instance.Update();

        if (TimeUtil.IsResetGameTime())
        {
            AppFacade.Instance.SendNotification(MsgConst.UI_VIEW_RESET_TIME);
        }
    }

    private void Init()
    {
        
    }
}
