/*
 * Shows the matching screen for a zone: four player figures with sketch placeholders for empty
 * seats, the bet, the game count, the follow timeout and a badge for how many players are still
 * missing. Awake registers the mediator through command_matching and caches the nodes. Active asks
 * the mediator to fill the view, and UpdatePlayerNum redraws the seats when the pushed count
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MatchingView : UIView
{
    /// <summary>
    /// Index i is seat i; the empty entry leaves seat 0 without a sketch node, since SetInitView
    /// always starts with one figure shown.
    /// </summary>
    string[] m_strSketch = { string.Empty, "img_sketch_3", "img_sketch_2", "img_sketch_1" };
    Transform[] m_playerSketch = new Transform[SelectConst.FullMan];
    string[] m_strPlayer = { "img_figure_1", "img_figure_2", "img_figure_3", "img_figure_4" };
    Transform[] m_player = new Transform[SelectConst.FullMan];
    /// <summary>
    /// Number of seats drawn as filled, reset to 1 by SetInitView.
    /// </summary>
    int m_curPlayerNum;
    Transform m_waitingNote;

    public MatchingView() : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = PathUtil.GetHallUIPath("UIStartGame");

        // Registers the commands that create and remove MatchingMediator, before Awake sends
        // command_matching.
        AppFacade.Instance.RegisterCommand("command_matching", typeof(MatchingViewCommand));
        AppFacade.Instance.RegisterCommand("command_matching_close", typeof(MatchingViewCloseCommand));
    }

    public enZoneId GetZoneId()
    {
        if (null == data)
        {
            return enZoneId.enNone;
        }
        // data is the zone passed to ShowUI; null data gives enNone.
        return (enZoneId)data;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        // MatchingMediator must be registered here, before Active sends view_matching_init_data
        // for it to handle.
        AppFacade.Instance.SendNotification("command_matching", this);

        Transform anim = GoHelper.Get<Transform>(transform, "game_waiting");
        //init array and get node
        for (int i = 0; i < m_strSketch.Length; ++i)
        {
            string path = m_strSketch[i];
            if (path == string.Empty)
            {
                continue;
            }
            m_playerSketch[i] = anim.Find(path);
        }
        for (int i = 0; i < m_strPlayer.Length; ++i)
        {
            string path = m_strPlayer[i];
            m_player[i] = anim.Find(path);
        }

        Button btnLeave = GoHelper.Get<Button>(transform, "btn_leave");
        if (btnLeave != null)
        {
            btnLeave.onClick.AddListener(() =>
            {
                AppFacade.Instance.SendNotification("view_matching_on_leave");
                //开发测试
                Hide();
            });
        }

        m_waitingNote = GoHelper.Get<Transform>(anim, "img_waiting");
    }

    public override void Active()
    {
        base.Active();

        AppFacade.Instance.SendNotification("view_matching_init_data", this);
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 设置玩家当前基本信息
    /// </summary>
    /// <param name="bet">压注额度</param>
    /// <param name="gameTimes">每局总次数</param>
    /// <param name="cd">跟注cd</param>
    public void SetInitView(enZoneId zoneId, int bet, int gameTimes, int cd)
    {
        m_curPlayerNum = 1;
        int len = m_strSketch.Length;

        Image icon = GoHelper.Get<Image>(transform, "img_free");
        if (icon)
        {
            string tmpPath = string.Empty;
            switch (zoneId)
            {
                case enZoneId.enFree: tmpPath = "pk_msz_4"; break;
                case enZoneId.enMaster: tmpPath = "pk_msz_5"; break;
                case enZoneId.enPeak: tmpPath = "pk_msz_6"; break;
            }
            icon.sprite = PathUtil.GetImage(tmpPath);
        }

        //reset image     
        for (int i = 0; i < len; ++i)
        {
            bool active = i < m_curPlayerNum ? true : false;
            if (null != m_player[i])
            {
                m_player[i].gameObject.SetActive(active);
            }
            if (null != m_playerSketch[i])
            {
                m_playerSketch[i].gameObject.SetActive(!active);
            }
        }

        Text t1 = GoHelper.Get<Text>(transform, "txt_coin");
        t1.text = string.Format(StringUtil.GetI18nText("txt_matching_coin"), bet);

        Text t2 = GoHelper.Get<Text>(transform, "txt_session");
        t2.text = string.Format(StringUtil.GetI18nText("txt_matching_game_times"), gameTimes);

        // With four seats and one filled, the badge shows three missing players, without
        // animation.
        InitLeftPlayerNum(len - m_curPlayerNum, false);

        Text t3 = GoHelper.Get<Text>(transform, "txt_time");
        t3.text = cd.ToString();
    }

    public void UpdatePlayerNum(int num)
    {
        // An unchanged count returns early, so the badge animation doesn't replay.
        if (m_curPlayerNum == num)
        {
            return;
        }
        int len = m_strSketch.Length;
        // For example, num 3 leaves 4 - 3 = 1 missing, so MatchingNumImg[1] is shown; seats 0 to 2
        // then show figures and seat 3 shows its sketch.
        InitLeftPlayerNum(len - num, true);

        m_curPlayerNum = num;
        for (int i = 0; i < m_strSketch.Length; ++i)
        {
            bool active = i < m_curPlayerNum ? true : false;
            if (null != m_player[i])
            {
                m_player[i].gameObject.SetActive(active);
            }
            if (null != m_playerSketch[i])
            {
                m_playerSketch[i].gameObject.SetActive(!active);
            }
        }
    }

    private void InitLeftPlayerNum(int num, bool bNeedAnimation)
    {
        // Zero or fewer missing players means the room is full, so the waiting note hides.
        if (num <= 0)
        {
            m_waitingNote.gameObject.SetActive(false);
            return;
        }

        m_waitingNote.gameObject.SetActive(true);
        // A count beyond the image table leaves the note visible but its number unchanged.
        if (num >= SelectConst.MatchingNumImg.Length)
        {
            Debug.LogFormat("Matching Error, left player num = {0}", num);
            return;
        }

        string tmpPath = SelectConst.MatchingNumImg[num];
        Image node = GoHelper.Get<Image>(m_waitingNote, "img_num");
        if (null != node)
        {
            node.sprite = PathUtil.GetImage(tmpPath);
            if (bNeedAnimation)
            {
                // DOKill stops an earlier pop so the new tween starts from the reset scale.
                node.transform.DOKill();
                // Starts at 2.8 and tweens by a relative one minus 2.8 = -1.8 on x and y, ending
                // at 1. z stays 1 because its delta is 0.
                node.transform.localScale = new Vector3(2.8f, 2.8f, 1f);
                Vector3 endScale = Vector3.one - node.transform.localScale;
                node.transform.DOScale(endScale, 0.5f).SetRelative(true).SetEase(Ease.InOutQuint);
            }
        }
    }
}
