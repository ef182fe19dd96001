/*
 * Drives the popup for upgrading one sticker. The popup shows one of three layouts: maximum level,
 * a timed speed-up paid in gems, or a normal upgrade paid in fragments. Awake runs first: it
 * caches child widgets by name and sends a notification that attaches a mediator to this view.
 * Active then sends the view's data to that mediator. InitView picks the layout, and the three
 * layout methods share the same cached widgets. A shared playing flag makes the show and hide
 * animations refuse to overlap.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StickerUpgradeView : UIView
{
    TimerUtil m_timerUtil;
    Button m_upgrade;
    Image m_curIcon;
    Image m_nextIcon;

    Text m_time;
    Text m_strGem;

    Text m_btnName;
    Transform m_speed;
    Transform m_normal;

    Transform m_topPan;
    Transform m_upgradePan;

    Text m_fragmentName;
    Image m_fragmentBar;
    Text m_fragmentNum;
    Image m_fragmentIcon;

    Text m_afterDesc;
    Text m_beforeDesc;

    /// <summary>
    /// Registers the attach and detach commands before any Awake, so the notification sent in Awake
    /// already has a handler.
    /// </summary>
    public StickerUpgradeView()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        Debug.Log("-----------------111----------------");
        uiPath = PathUtil.GetHallUIPath("UIStickerUpgrade");

        AppFacade.Instance.RegisterCommand("command_upgrade_sticker", typeof(StickerUpgradeViewCommand));
        AppFacade.Instance.RegisterCommand("command_upgrade_close_sticker", typeof(StickerUpgradeViewCloseCommand));
    }

    /// <summary>
    /// 初始View
    /// </summary>
    /// <param name="type">加速强化入口</param>
    /// <param name="data">数据</param>
    public void InitView(StickerOperationType type, StickerItemData data)
    {
        // The maximum-level check comes first, so a maxed sticker never reaches the speed or
        // normal layout, whatever type was requested.
        if (data.InfoVo.IsMaxLevel())
        {
            ShowMaxLeveView(data);
            return;
        }

        if (StickerOperationType.SpeedUprade == type)
            DoSpeed(data);
        else
            DoNormal(data);
    }

    public override void Awake(GameObject go)
    {
        Debug.Log("-----------------222----------------");
        base.Awake(go);
        // Sent before the widgets are looked up, so the mediator is attached while the fields
        // below are still unset.
        AppFacade.Instance.SendNotification("command_upgrade_sticker", this);

        m_time = GoHelper.Get<Text>(transform, "txt_time");
        m_curIcon = GoHelper.Get<Image>(transform, "img_equip");
        m_nextIcon = GoHelper.Get<Image>(transform, "img_equip");
        m_strGem = GoHelper.Get<Text>(transform, "txt_btn_gem");

        m_speed = GoHelper.Get<Transform>(transform, "img_time");
        m_normal = GoHelper.Get<Transform>(transform, "img_progress");
        m_upgradePan = GoHelper.Get<Transform>(transform, "pan_upgrade");
        m_topPan = GoHelper.Get<Transform>(transform, "pan_toplevel");

        m_btnName = GoHelper.Get<Text>(transform, "txt_free");
        m_fragmentName = GoHelper.Get<Text>(transform, "txt_progress_name");
        m_fragmentBar = GoHelper.Get<Image>(transform, "img_progress_bar");
        m_fragmentNum = GoHelper.Get<Text>(transform, "img_progress_bar_value");
        m_fragmentIcon = GoHelper.Get<Image>(transform, "img_progress_icon");

        Transform before = GoHelper.Get<Transform>(transform, "pan_before");
        m_beforeDesc = GoHelper.Get<Text>(before, "txt_desc");
        Transform after = GoHelper.Get<Transform>(transform, "pan_after");
        m_afterDesc = GoHelper.Get<Text>(after, "txt_desc");

        if (m_time != null)
        {
            m_timerUtil = m_time.gameObject.AddComponent<TimerUtil>();
            // Starts the countdown with a placeholder ten seconds. DoSpeed later restarts it with
            // the real remaining time.
            m_timerUtil.SetBegin(10, false);
        }

        m_upgrade = GoHelper.Get<Button>(transform, "btn_upgrade");
        if (null != m_upgrade) {
            m_upgrade.onClick.AddListener(() => {
                AppFacade.Instance.SendNotification("view_sticker_send_upgrade");
            });
        }

        // The before and top preview buttons send false and the after button sends true, so the
        // flag tells the receiver which level panel was tapped.
        Button beforePreview = GoHelper.Get<Button>(before, "img_preview");
        if (null != beforePreview)
        {
            beforePreview.onClick.AddListener(() => {
                AppFacade.Instance.SendNotification("view_sticker_open_preview", false);
            });
        }

        Button afterPreview = GoHelper.Get<Button>(after, "img_preview");
        if (null != afterPreview) {
            afterPreview.onClick.AddListener(() =>
            {
                AppFacade.Instance.SendNotification("view_sticker_open_preview", true);
            });
        }

        Button topPreview = GoHelper.Get<Button>(m_topPan, "img_preview");
        if (null != topPreview)
        {
            topPreview.onClick.AddListener(() =>
            {
                AppFacade.Instance.SendNotification("view_sticker_open_preview", false);
            });
        }
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Active()
    {
        base.Active();
        // This is an unboxing cast, so data must hold exactly this KeyValuePair type. Any other
        // type throws here, before the popup animation starts.
        AppFacade.Instance.SendNotification("view_upgrade_init_view", (KeyValuePair<StickerOperationType, StickerItemData>)data);

        // Skips the popup animation while another show or hide animation is running. The init
        // notification above has already been sent at this point.
        if(m_playing)
        {
            return;
        }
        m_playing = true;
        PopupHelper.Popup(transform.Find("node_content"), () =>
        {
            m_playing = false;
        });
    }

    /// <summary>
    /// Hiding is deferred: base.Hide runs only in the fade callback. A Hide call that arrives
    /// during a running animation returns without hiding.
    /// </summary>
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

    /// <summary>
    /// Rebuilds the star row: old children are cleared, then one mini star is created per level.
    /// For example, level 3 gives three stars at 0.8 scale. A null list is skipped, and a level of
    /// zero or less leaves the row empty.
    /// </summary>
    void SetLevelStart(Transform list, int level)
    {
        if (list != null)
        {
            GoHelper.ClearChild(list);

            for (int index = 0; index < level; index++)
            {
                GameObject go = PathUtil.GetHallItem("item_level_star_mini");
                go.transform.transform.SetParent(list);
                go.transform.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                go.transform.transform.localPosition = Vector3.zero;
            }
        }
    }

    void SetIcon(Image icon, StickerInfoVo vo)
    {
        icon.sprite = PathUtil.GetStickerIcon(StickerUtil.GetmSmilieIcon(vo.stickerId));
    }

    /// <summary>
    /// The before panel describes the current level and the after panel the next one. For example,
    /// level 2 shows the texts for effects 2 and 3.
    /// </summary>
    void SetDesc(StickerInfoVo vo)
    {
        m_beforeDesc.text = StickerUtil.GetUpgradeEffectDesc(vo.level);
        m_afterDesc.text = StickerUtil.GetUpgradeEffectDesc(vo.level + 1);

    }

    /// <summary>
    /// Without the timer text or its timer, this method returns before touching any panel, so the
    /// previous layout stays visible.
    /// </summary>
    void DoSpeed(StickerItemData data)
    {
        if (m_time == null || m_timerUtil == null)
        {
            return;
        }

        m_upgradePan.gameObject.SetActive(true);
        m_topPan.gameObject.SetActive(false);

        m_speed.gameObject.SetActive(true);
        m_normal.gameObject.SetActive(false);
        m_btnName.text = "加 速";

        m_upgrade.interactable = true;

        // The gem cost and the countdown are both computed from the same end time, so they drop
        // together as that time nears.
        m_strGem.text = StickerUtil.GetSpeedUpgradeCostGem(data.InfoVo.upgradeEndDateline).ToString();
        m_timerUtil.SetBegin(data.InfoVo.upgradeEndDateline - TimeUtil.GetUtcTime(), true);

        m_timerUtil.OverCallback = () =>
        {
        };

        Transform curLevel = GoHelper.Get<Transform>(transform, "pan_cur_level");
        Transform nextLevel = GoHelper.Get<Transform>(transform, "pan_next_level");
        // Both the speed and normal layouts show the current level's stars next to level plus one.
        SetLevelStart(curLevel, data.InfoVo.level);
        SetLevelStart(nextLevel, data.InfoVo.level + 1);

        SetDesc(data.InfoVo);
        SetIcon(GoHelper.Get<Image>(transform, "img_cur_icon"), data.InfoVo);
        SetIcon(GoHelper.Get<Image>(transform, "img_next_icon"), data.InfoVo);
    }

    /// <summary>
    /// In the normal layout the gem label reads as free, and the progress bar shows owned fragments
    /// against the amount this level needs.
    /// </summary>
    void DoNormal(StickerItemData data)
    {
        m_upgradePan.gameObject.SetActive(true);
        m_topPan.gameObject.SetActive(false);

        m_speed.gameObject.SetActive(false);
        m_normal.gameObject.SetActive(true);
        m_btnName.text = "強 化";
        m_strGem.text = "免 費";

        m_upgrade.interactable = true;

        m_fragmentName.text = ItemUtil.GetName(data.CfgVo.fragment_item_id.ToString());
        m_fragmentNum.text = StickerUtil.GetBarValue(data.InfoVo, data.CfgVo);
        m_fragmentBar.fillAmount = StickerUtil.GetBarFillAmount(data.InfoVo, data.CfgVo);

        Transform curLevel = GoHelper.Get<Transform>(transform, "pan_cur_level");
        Transform nextLevel = GoHelper.Get<Transform>(transform, "pan_next_level");
        SetLevelStart(curLevel, data.InfoVo.level);
        SetLevelStart(nextLevel, data.InfoVo.level + 1);

        SetDesc(data.InfoVo);
        SetIcon(GoHelper.Get<Image>(transform, "img_cur_icon"), data.InfoVo);
        SetIcon(GoHelper.Get<Image>(transform, "img_next_icon"), data.InfoVo);

        m_fragmentIcon.sprite = PathUtil.GetImage(StickerUtil.GetFragmentIcon(data.InfoVo.stickerId));
    }

    /// <summary>
    /// Disables the upgrade button and swaps the upgrade panel for the top panel, which shows level
    /// plus one stars.
    /// </summary>
    void ShowMaxLeveView(StickerItemData data)
    {
        Debug.Log("ShowMaxLeveView");
        m_upgrade.interactable = false;
        m_topPan.gameObject.SetActive(true);
        m_upgradePan.gameObject.SetActive(false);
        m_strGem.text = "免 費";

        Transform curLevel = GoHelper.Get<Transform>(m_topPan, "pan_top_level");
        SetLevelStart(curLevel, data.InfoVo.level + 1);

        SetIcon(GoHelper.Get<Image>(transform, "img_top_icon"), data.InfoVo);
    }
}
