/*
 * Builds and drives the task window with two tabs, daily tasks and achievements. Awake announces
 * the view so TaskViewCommand registers a TaskMediator for it, then caches the panels and template
 * rows and wires the tab toggles to notifications; Active asks for a redraw and a data refresh.
 * Rows made by the public factory methods are cloned from hidden templates, parented beside them
 * and tracked in lists so Hide can destroy them. The activity box, reward button and preview popup
 * send their open requests back as notifications.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 任务界面
/// </summary>
public class TaskView : UIView
{
    /// <summary>
    /// Registering the commands here means the view_task notification sent from Awake creates the
    /// mediator, and view_close_task removes it again.
    /// </summary>
    public TaskView()
        : base(UIType.Normal, UIMode.HideOther, UICollider.None)
    {
        uiPath = PathUtil.GetHallUIPath("UITask");

        AppFacade.Instance.RegisterCommand("view_task", typeof(TaskViewCommand));
        AppFacade.Instance.RegisterCommand("view_close_task", typeof(TaskViewCloseCommand));
    }

    /// <summary>
    /// Awake starts it at the daily task tab.
    /// </summary>
    public enTaskTab TaskViewTab;

    private Slider m_sliActivity;       //活跃度进度条
    private Text m_txtActivity;         //活跃度文本

    private Transform m_box1;           //宝箱
    private Transform m_boxActivityTips;//宝箱点击的tips
    private Transform m_rewardDesc;     //奖励描述框
    private Image m_imgBoxAllComplete;  //全部完成
    private Text m_txtBoxAllComplete;    //全部完成

    private Button m_btnBoxReward;      //领取前3个小宝箱

    private ScrollRect m_scrollTask;    //滚动
    private Transform m_itemTask;       //任务元素

    private Transform m_itemLock;       //锁住的任务元素

    private Transform m_activityBoxPreview;     //活跃奖励预览
    private Transform m_activityBoxPreviewItem; //活跃奖励预览-单个

    private Transform m_taskCompleteEffect;     //任务完成的特效

    /// <summary>
    /// Holds clones of both the task row and the locked row templates, destroyed together by
    /// ClearTaskItem.
    /// </summary>
    private List<Transform> m_itemTaskList = new List<Transform>();
    /// <summary>
    /// Achievement rows keyed by achievement id, so CreateAchievementItem reuses a row instead of
    /// cloning a duplicate.
    /// </summary>
    private Dictionary<int, Transform> m_itemAchievementList = new Dictionary<int, Transform>();

    private Transform m_achievementProgress;    //成就进度

    private ScrollRect m_scrollAchievement; //滚动
    private Transform m_itemAchievement;    //成就元素

    /// <summary>
    /// 生命初始化调用
    /// </summary>
    public override void Awake(GameObject go)
    {
        base.Awake(go);

        // Sent first, so the TaskViewCommand it triggers registers the mediator with this view
        // before the lookups below run.
        AppFacade.Instance.SendNotification("view_task", this);

        Toggle toggleDailyTask = GoHelper.Get<Toggle>(this.transform, "tab_daily");
        // A toggle fires both when switched on and off; only the one switched on sends its tab
        // notification.
        toggleDailyTask.onValueChanged.AddListener( (bOn) => {
            if (bOn)
            {
                AppFacade.Instance.SendNotification("view_task_tab_daily_task");
            }
        });
        Toggle toggleAchievement = GoHelper.Get<Toggle>(this.transform, "tab_achievement");
        toggleAchievement.onValueChanged.AddListener( (bOn) => {
            if (bOn)
            {
                AppFacade.Instance.SendNotification("view_task_tab_achievement");
            }
        });
        TaskViewTab = enTaskTab.enTaskTab_Task;

        //日常任务
        Transform panTask = this.transform.Find("img_bg/Panel/pan_task");
        // The daily panel starts visible while the achievement panel and progress text start
        // hidden, matching the initial TaskViewTab.
        panTask.gameObject.SetActive(true);
        //日常任务-活跃度进度条
        m_sliActivity = GoHelper.Get<Slider>(panTask, "sli_bg_active");
        m_txtActivity = GoHelper.Get<Text>(panTask, "txt_sli_active");
        //日常任务-活跃度宝箱
        m_box1 = GoHelper.Get<Transform>(panTask, "img_box_icon");
        m_boxActivityTips = GoHelper.Get<Transform>(panTask, "img_tip");
        m_imgBoxAllComplete = GoHelper.Get<Image>(panTask, "img_bg_mask_all_complete");
        m_txtBoxAllComplete = GoHelper.Get<Text>(panTask, "txt_desc_all_complete");
        m_rewardDesc = GoHelper.Get<Transform>(panTask, "txt_reward_title");

        m_btnBoxReward = GoHelper.Get<Button>(panTask, "btn_reward");
        //日常任务-任务列表
        m_scrollTask = GoHelper.Get<ScrollRect>(panTask, "sv_task");
        m_itemTask = GoHelper.Get<Transform>(m_scrollTask.transform, "task_bg");
        // Templates stay hidden as the source for CreateTaskItem, CreateTaskLockItem and
        // CreateAchievementItem clones.
        m_itemTask.gameObject.SetActive(false);
        // The locked row template is searched from the whole view, not from the task scroll.
        m_itemLock = GoHelper.Get<Transform>(this.transform, "task_bg_more");
        m_itemLock.gameObject.SetActive(false);
        m_activityBoxPreview = this.transform.Find("bg_acquire");
        m_activityBoxPreview.gameObject.SetActive(false);
        m_taskCompleteEffect = this.transform.Find("img_bg_complete");
        m_taskCompleteEffect.gameObject.SetActive(false);

        //成就列表
        Transform panAchievement = this.transform.Find("img_bg/Panel/pan_achievement");
        m_scrollAchievement = GoHelper.Get<ScrollRect>(panAchievement, "sv_achic");
        m_itemAchievement = GoHelper.Get<Transform>(m_scrollAchievement.transform, "achic_item");
        m_itemAchievement.gameObject.SetActive(false);
        panAchievement.gameObject.SetActive(false);
        //成就进度
        m_achievementProgress = this.transform.Find("img_bg/Panel/txt_complete");
        m_achievementProgress.gameObject.SetActive(false);
    }

    /// <summary>
    /// UI激活时调用
    /// </summary>
    public override void Active()
    {
        // The set-data notification goes out before the info-update one; it is the same name
        // TaskProxy posts after a missionInfo reply is stored.
        base.Active();

        //设置数据
        AppFacade.Instance.SendNotification("view_task_set_data");
        AppFacade.Instance.SendNotification("view_task_send_info_update");
    }

    /// <summary>
    /// 主Time更新调用
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public override void Hide()
    {
        // Clones are destroyed on every hide, so each later activation must create its rows again.
        ClearTaskItem();
        ClearAchievementItem();

        base.Hide();
    }

    public void SetActivityProgress(int curValue, int maxValue)
    {
        // A zero maximum would divide by zero, so the bar is emptied; otherwise the ratio is
        // clamped to 0..1, e.g. 120 of 100 fills the bar while the text still reads 120/100.
        if (maxValue == 0)
        {
            m_sliActivity.value = 0;
        }
        else
        {
            m_sliActivity.value = Mathf.Min(Mathf.Max((float)curValue / (float)maxValue, 0), 1);
        }
        
        m_txtActivity.text = string.Format("{0}/{1}", curValue, maxValue);
    }

    /// <summary>
    /// 设置活跃度宝箱
    /// </summary>
    /// <param name="rewardDesc">奖励描述</param>
    /// <param name="curActiviy">当前拥有</param>
    /// <param name="needActivity">点开需要</param>
    /// <param name="bGeted">是否已经领取了</param>
    public void SetActivityBox(string icon, string rewardDesc, int curActiviy, int needActivity, bool bGeted)
    {
        Transform activityBox = m_box1;

        //通过icon更新宝箱
        Image imgIcon = m_box1.GetComponent<Image>();
        // The box is rebuilt on each call: new sprite at its native size, old click handlers
        // removed and any material cleared.
        imgIcon.sprite = PathUtil.GetImage(icon);
        //图片大小
        imgIcon.SetNativeSize();
        //清除旧点击事件
        Button btnBox = imgIcon.GetComponent<Button>();
        btnBox.onClick.RemoveAllListeners();
        //特效处理
        imgIcon.material = null;

        // A claimed box shows the all-complete mask and disables the reward button, leaving the
        // box with no click handler.
        if (bGeted)
        {
            m_txtBoxAllComplete.gameObject.SetActive(true);
            m_imgBoxAllComplete.gameObject.SetActive(true);
            m_boxActivityTips.gameObject.SetActive(false);
            m_rewardDesc.gameObject.SetActive(false);
            m_btnBoxReward.interactable = false;
            
            return;
        }

        m_txtBoxAllComplete.gameObject.SetActive(false);
        m_imgBoxAllComplete.gameObject.SetActive(false);
        m_boxActivityTips.gameObject.SetActive(true);
        m_rewardDesc.gameObject.SetActive(true);

        Text txtRewardDesc = GoHelper.Get<Text>(m_rewardDesc, "txt_reward_content");
        txtRewardDesc.text = rewardDesc;

        Text txtBoxTips = GoHelper.Get<Text>(m_boxActivityTips, "txt_tip");
        // When enough activity is held, the box icon is disabled and the reward button carries the
        // open request; its old listeners are removed first, so repeated calls leave one handler
        // sending this needActivity.
        if (curActiviy >= needActivity)
        {
            txtBoxTips.text = StringUtil.GetI18nText("txt_task_activity_box_can");
            btnBox.onClick.AddListener(() =>
            {
                //请求打开
                AppFacade.Instance.SendNotification("view_task_preview_box_reward", new KeyValuePair<int, bool>(needActivity, true));
            });
            btnBox.interactable = false;

            m_btnBoxReward.interactable = true;
            m_btnBoxReward.onClick.RemoveAllListeners();
            m_btnBoxReward.onClick.AddListener(() => {
                AppFacade.Instance.SendNotification("view_task_open_activity_reward", needActivity);
            });
        }
        else
        {
            btnBox.interactable = false;
            m_btnBoxReward.interactable = false;

            // Shortfall shown in the tip, e.g. needing 60 with 45 held shows 15.
            int leastActivity = needActivity - curActiviy;
            txtBoxTips.text = string.Format(StringUtil.GetI18nText("txt_task_activity_box_un"), leastActivity);
            btnBox.onClick.AddListener(() =>
            {
                AppFacade.Instance.SendNotification("view_task_preview_box_reward", new KeyValuePair<int, bool>(needActivity, false));
            });
        }
    }

    /// <summary>
    /// 释放任务元素
    /// </summary>
    public void ClearTaskItem()
    {
        // Detaching before Destroy takes the row out of the layout at once, since Destroy only
        // takes effect at the end of the frame.
        foreach (var item in m_itemTaskList)
        {
            item.SetParent(null);
            Object.Destroy(item.gameObject);
        }

        m_itemTaskList.Clear();
    }

    /// <summary>
    /// 任务元素是否显示最开始位置
    /// </summary>
    public void ResetTaskItemPosition()
    {
        // 1 is the top of a vertical ScrollRect.
        m_scrollTask.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// 释放成就元素
    /// </summary>
    public void ClearAchievementItem()
    {
        foreach (var item in m_itemAchievementList)
        {
            Transform trans = item.Value;
            trans.SetParent(null);
            Object.Destroy(trans.gameObject);
        }

        m_itemAchievementList.Clear();
    }

    /// <summary>
    /// 创建任务元素
    /// </summary>
    public Transform CreateTaskItem()
    {
        // Clones are parented under the template's parent so they share its layout; localScale is
        // reset because SetParent keeps world scale by default.
        var item = Object.Instantiate(m_itemTask);
        item.gameObject.SetActive(true);
        item.SetParent(m_itemTask.parent);
        item.localScale = Vector3.one;

        m_itemTaskList.Add(item);

        return item;
    }


    /// <summary>
    /// 创建锁住的任务元素
    /// </summary>
    public void CreateTaskLockItem()
    {
        var item = Object.Instantiate(m_itemLock);

        // The VIP button opens the VIP view and hides this one, which also destroys all rows
        // through Hide.
        Button btnVip = GoHelper.Get<Button>(item, "btn_vip");
        btnVip.onClick.AddListener(() => {
            UIView.ShowUI<VipView>();
            this.Hide();
        });

        item.gameObject.SetActive(true);
        item.SetParent(m_itemLock.parent);
        item.localScale = Vector3.one;
        m_itemTaskList.Add(item);
    }

    /// <summary>
    /// 成就任务元素是否显示最开始位置
    /// </summary>
    public void ResetAchievementItemPostion()
    {
        if (m_scrollAchievement != null)
        {
            m_scrollAchievement.verticalNormalizedPosition = 1;
        }
    }

    public AchievementItemView CreateAchievementItem(int achievementId)
    {
        // A known id returns the existing row's AchievementItemView instead of making a second
        // row.
        if (m_itemAchievementList.ContainsKey(achievementId))
        {
            Transform existItem = m_itemAchievementList[achievementId];
            return existItem.GetComponent<AchievementItemView>();
        }

        var item = Object.Instantiate(m_itemAchievement);
        item.gameObject.SetActive(true);
        item.SetParent(m_itemAchievement.parent);
        item.localScale = Vector3.one;

        AchievementItemView itemView = GoHelper.Add<AchievementItemView>(item);
        m_itemAchievementList.Add(achievementId, item);
        return itemView;
    }

    //活跃宝箱预览
    public void ShowBoxPreview(bool bCanGet, int activity, List<RewardCfgVo> rewardList)
    {
        m_activityBoxPreview.gameObject.SetActive(true);

        // The preview item template is looked up once and cached, then kept hidden.
        if (m_activityBoxPreviewItem == null)
        {
            m_activityBoxPreviewItem = GoHelper.Get<Transform>(m_activityBoxPreview, "prop_item");
        }
        m_activityBoxPreviewItem.gameObject.SetActive(false);
        //item
        List<Transform> itemList = new List<Transform>();
        // Rewards whose item cannot be resolved are logged and skipped, so the popup can show
        // fewer entries than rewardList.
        foreach (RewardCfgVo rewardCfg in rewardList)
        {
            ItemGeneralVo itemGeneral = ItemUtil.GetItemGeneralVo(rewardCfg);
            if (itemGeneral == null)
            {
                Debug.LogFormat("Box Preview Error, Invalid item , type = {0}, id = {1}", rewardCfg.type, rewardCfg.type_id);
                continue;
            }

            var item = Object.Instantiate(m_activityBoxPreviewItem);
            Text txtName = GoHelper.Get<Text>(item, "txt_name_icon");
            // The label joins name and quantity, e.g. a quantity of 3 ends the text in ×3.
            txtName.text = itemGeneral.Name + "×" + rewardCfg.quantity;
            Image imgIcon = GoHelper.Get<Image>(item, "icon");
            imgIcon.sprite = itemGeneral.GetIconSprite();

            item.gameObject.SetActive(true);
            item.transform.SetParent(m_activityBoxPreviewItem.parent);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;

            itemList.Add(item);

        }

        //关闭
        Button btnClose = GoHelper.Get<Button>(m_activityBoxPreview, "btn_close_preview");
        // Each call builds a new local itemList captured by the close and confirm handlers;
        // clearing listeners first means only this call's list is destroyed when the popup fades
        // out.
        btnClose.onClick.RemoveAllListeners();
        btnClose.onClick.AddListener(() =>
        {
            PopupHelper.Fade(m_activityBoxPreview.Find("node_content"), () =>
            {
                //释放任务元素
                foreach (var item in itemList)
                {
                    item.SetParent(null);
                    Object.DestroyObject(item.gameObject);
                }
                itemList.Clear();
                m_activityBoxPreview.gameObject.SetActive(false);
            });
        });

        //请求打开
        Button btnSure = GoHelper.Get<Button>(m_activityBoxPreview, "btn_yes");
        btnSure.onClick.RemoveAllListeners();
        // Confirm sends the open request before fading out; when the box cannot be claimed the
        // button is only disabled, its listeners already removed.
        if (bCanGet)
        {
            btnSure.interactable = true;
            btnSure.onClick.AddListener(() =>
            {
                AppFacade.Instance.SendNotification("view_task_open_activity_reward", activity);

                //关闭
                PopupHelper.Fade(m_activityBoxPreview.Find("node_content"), () =>
                {
                    //释放任务元素
                    foreach (var item in itemList)
                    {
                        item.SetParent(null);
                        Object.DestroyObject(item.gameObject);
                    }
                    itemList.Clear();
                    m_activityBoxPreview.gameObject.SetActive(false);
                });
            });
        }
        else
        {
            btnSure.interactable = false;
        }

        //弹出
        PopupHelper.Popup(m_activityBoxPreview.Find("node_content"));
    }

    public void ShowTaskCompleteEffects(float time)
    {
        // While the effect is already showing, further calls are ignored rather than extending it;
        // otherwise it hides itself after time seconds.
        if (m_taskCompleteEffect.gameObject.activeInHierarchy)
        {
            return;
        }

        m_taskCompleteEffect.gameObject.SetActive(true);
        var seq = DOTween.Sequence();
        seq.AppendInterval(time);
        seq.OnComplete(() => { m_taskCompleteEffect.gameObject.SetActive(false); });
    }

    /// <summary>
    /// Cached so UpdateAchievementProgress can add to the last values set by
    /// SetAchievementProgress.
    /// </summary>
    private int m_curAchievementStar = 0;
    private int m_maxAchievementStar = 0;
    public void SetAchievementProgress(int curVal, int maxVal)
    {
        if (m_achievementProgress == null)
        {
            return;
        }

        m_curAchievementStar = curVal;
        m_maxAchievementStar = maxVal;

        Text txtProgress = m_achievementProgress.GetComponent<Text>();
        txtProgress.text = string.Format(StringUtil.GetI18nText("txt_achievement_progress"),
                                                    m_curAchievementStar, m_maxAchievementStar);
    }

    public void UpdateAchievementProgress(int addStar)
    {
        // Capped at the maximum, e.g. 8 of 10 plus 3 shows 10 of 10.
        m_curAchievementStar += addStar;
        if (m_curAchievementStar > m_maxAchievementStar)
        {
            m_curAchievementStar = m_maxAchievementStar;
        }

        Text txtProgress = m_achievementProgress.GetComponent<Text>();
        txtProgress.text = string.Format(StringUtil.GetI18nText("txt_achievement_progress"),
                                                    m_curAchievementStar, m_maxAchievementStar);

        // Kills any running tween on the progress text, then pops it from 1.5 scale back to 1 over
        // 0.3 seconds.
        m_achievementProgress.DOKill();
        m_achievementProgress.localScale = new Vector3(1.5f, 1.5f, 1);
        txtProgress.transform.DOScale(Vector3.one, 0.3f);
    }
}
