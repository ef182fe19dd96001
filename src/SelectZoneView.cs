/*
 * Runs the zone selection popup. Awake registers SelectZoneMediator through command_select_zone
 * and caches the three zone panels; Active asks the mediator to fill them and plays a pop-in, and
 * Hide fades out before the base hide. SetView draws one panel, greying its images and disabling
 * the join button when the zone can't be entered. The m_playing flag blocks overlapping show and
 * hide animations.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class SelectZoneView : UIView
{
    Transform m_panFree;
    Transform m_panMaster;
    Transform m_panPeak;

    public SelectZoneView() : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = PathUtil.GetHallUIPath("UISelectGame");

        // These commands must be registered before Awake sends command_select_zone.
        AppFacade.Instance.RegisterCommand("command_select_zone", typeof(SelectZoneViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_select_zone", typeof(SelectZoneViewCloseCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);

        AppFacade.Instance.SendNotification("command_select_zone", this);

        m_panFree = GoHelper.Get<Transform>(transform, "vs_free");
        m_panMaster = GoHelper.Get<Transform>(transform, "vs_master");
        m_panPeak = GoHelper.Get<Transform>(transform, "vs_peak");
    }

    public override void Active()
    {
        base.Active();

        // Sent before the animation check, so the panels are refreshed even while an earlier
        // animation runs.
        AppFacade.Instance.SendNotification("view_select_zone_init", this);

        if (m_playing)
        {
            return;
        }
        //start popup animation
        m_playing = true;
        PopupHelper.Popup(transform.Find("pan_select"), delegate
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
        PopupHelper.Fade(transform.Find("pan_select"), delegate
        {
            m_playing = false;
            base.Hide();
        });
    }

    /// <summary>
    /// 设置进入场次的信息
    /// </summary>
    /// <param name="zone">场次id</param>
    /// <param name="valid">是否可进,true:可进</param>
    /// <param name="coinMax">可进入的最大携带金币，0:表示无限制</param>
    /// <param name="coinMin">可进入的最小携带金币</param>
    /// <param name="coinCostPer">该场次的基础压注</param>
    /// <param name="gameTimes">每局游戏中的总次数</param>
    /// <param name="coinDesc">进入场次携带金币范围描述</param>
    public void SetView(enZoneId zone, bool valid, int coinMax, int coinMin, int coinCostPer, int gameTimes, string coinDesc)
    {
        Transform panel = null;
        // Only the three known zones map to a panel; any other value, or a panel not found in
        // Awake, logs and returns.
        switch (zone)
        {
            case enZoneId.enFree: panel = m_panFree; break;
            case enZoneId.enMaster: panel = m_panMaster; break;
            case enZoneId.enPeak: panel = m_panPeak; break;
            default: break;
        }
        if (null == panel)
        {
            Debug.LogFormat("SelectZoneView error, invalid zone = {0}", zone);
            return;
        }

        Image bgImg = panel.GetComponent<Image>();
        // A null material restores the default look, and the grey material marks a locked zone.
        bgImg.material = valid ? null : PathUtil.GetGrayMaterial();

        Image titleImg = GoHelper.Get<Image>(panel, "img_title");
        titleImg.material = valid ? null : PathUtil.GetGrayMaterial();

        Image icon = GoHelper.Get<Image>(panel, "img_icon");
        icon.material = valid ? null : PathUtil.GetGrayMaterial();

        Transform trans = panel.Find("txt_state");
        Text t1 = trans.GetComponent<Text>();
        t1.text = string.Format(StringUtil.GetI18nText("txt_select_zone_cost_per"), coinCostPer);
        t1.gameObject.SetActive(true);

        Text t2 = GoHelper.Get<Text>(panel, "txt_times");
        t2.text = string.Format(StringUtil.GetI18nText("txt_select_zone_game_times"), gameTimes);

        Transform zoneEnter = panel.Find("coin_entrance");
        zoneEnter.gameObject.SetActive(true);

        Text t4 = GoHelper.Get<Text>(zoneEnter, "txt_nun_coin");
        if (t4)
        {
            t4.text = coinDesc;
            // The coin range text turns grey for locked zones.
            t4.color = ColorUtil.GetColor(valid ? enColor.enLightYellow : enColor.enGray);
        }

        Button btnJoin = panel.Find("btn_join").GetComponent<Button>();
        btnJoin.gameObject.SetActive(true);
        // SetView runs on every activation, so old listeners are cleared; otherwise one click
        // would send the notification once per activation.
        btnJoin.onClick.RemoveAllListeners();
        btnJoin.onClick.AddListener(() =>
        {
            // The captured zone is the notification body that SelectZoneMediator casts back to
            // enZoneId.
            AppFacade.Instance.SendNotification("view_select_zone_click_zone", zone);
        });
        // Locked zones keep their button visible but not clickable.
        btnJoin.interactable = valid;

        Image btnBg = btnJoin.GetComponent<Image>();
        btnBg.material = valid ? null : PathUtil.GetGrayMaterial();
    }

}
