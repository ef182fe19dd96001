/*
 * Routes the task screen's notifications to TaskView, building the daily task list, activity box
 * and achievement list from the proxies and the config. SetData redraws whichever tab is current
 * once info has arrived, while the tab notifications switch tab and reset scrolling. Claim actions
 * for a daily task, an activity box or an achievement are forwarded to TaskProxy or
 * AchievementProxy, whose replies send notifications back here; "view_task_achievement_update",
 * for one, redraws a single achievement row with a delayed star effect. SendInfoUpdate fires both
 * info requests.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class TaskMediator : Mediator, IMediator
{
    public const string NAME = "TaskMediator";

    public TaskMediator(TaskView mainView)
         : base(NAME, mainView)
    {
    }

    /// <summary>
    /// The mediator must be built with a TaskView, since every handler reaches it through this
    /// cast.
    /// </summary>
    private TaskView View { get { return (TaskView)ViewComponent; } }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// Only names listed here reach HandleNotification, so a new case needs its name added here
    /// too.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> lstInterests = new List<string>();
        lstInterests.Add("view_task_set_data");
        lstInterests.Add("view_task_tab_daily_task");
        lstInterests.Add("view_task_update_cur_view");
        lstInterests.Add("view_task_tab_achievement");
        lstInterests.Add("view_task_reward_daily_task");
        lstInterests.Add("view_task_open_activity_reward");
        lstInterests.Add("view_task_preview_box_reward");
        lstInterests.Add("view_task_update_activity_box");
        lstInterests.Add("view_achievement_reward");
        lstInterests.Add("view_task_send_info_update");
        lstInterests.Add("view_task_show_task_effect");
        lstInterests.Add("view_task_achievement_update");
        lstInterests.Add("view_update_coin_gen");

        return lstInterests;
    }

    public override void HandleNotification(INotification noti)
    {
        // Bodies must match the casts below: an int id for the reward cases,
        // KeyValuePair<int,bool> for box preview, KeyValuePair<int,AchievemenInfoVo> for the
        // achievement update and a float for the effect time; any other type throws
        // InvalidCastException.
        switch (noti.Name)
        {
            case "view_update_coin_gen":
                {
                    UpdateCurrency();
                }
                break;
            case "view_task_set_data":
                {
                    SetData();
                }
                break;
            case "view_task_tab_daily_task":
                {
                    SetDailyTaskView(true);
                }
                break;
            case "view_task_tab_achievement":
                {
                    SetAchievementView(true);
                }
                break;
            case "view_task_achievement_update":
                {
                    UpdateAchievementView((KeyValuePair<int, AchievemenInfoVo>)noti.Body);
                }
                break;
            case "view_task_reward_daily_task":
                {
                    RewardDailyTask((int)noti.Body);
                }
                break;
            case "view_task_preview_box_reward":
                {
                    OpenBoxPreview((KeyValuePair<int, bool>)noti.Body);
                }
                break;
            case "view_task_open_activity_reward":
                {
                    RewardActivityBox((int)noti.Body);
                }
                break;
            // Subscribed but handled with no action, like the activity box update case below.
            case "view_task_update_cur_view":
                {

                }
                break;
            case "view_task_update_activity_box":
                {

                }
                break;
            case "view_achievement_reward":
                {
                    RewardAchievement((int)noti.Body);
                }
                break;
            case "view_task_send_info_update":
                {
                    SendInfoUpdate();
                }
                break;
            case "view_task_show_task_effect":
                {
                    ShowTaskCompleteEffects((float)noti.Body);
                }
                break;
        }
    }

    void UpdateCurrency()
    {
        UIUtil.UpdateTopCurrency(View);
    }

    /// <summary>
    /// Redraws the current tab with false, so the list keeps its scroll position after a data
    /// refresh.
    /// </summary>
    void SetData()
    {
        UpdateCurrency();

        if (View.TaskViewTab == enTaskTab.enTaskTab_Task)
        {
            SetDailyTaskView(false);
        }
        else if (View.TaskViewTab == enTaskTab.enTaskTab_Achievement)
        {
            SetAchievementView(false);
        }
    }

    void SetDailyTaskView(bool resetSrollPosition)
    {
        // The tab is recorded first so a later SetData redraws this tab; old rows are cleared
        // before rebuilding.
        View.TaskViewTab = enTaskTab.enTaskTab_Task;
        View.ClearTaskItem();

        //scroll
        if(resetSrollPosition)
        {
            View.ResetTaskItemPosition();
        }

        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        MissionBaseCfgVo cfgMission = configProxy.Cfg.Mission;

        int vip = userProxy.UserInfo.vip;

        TaskProxy taskProxy = AppFacade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;

        List<TaskVo> lstTask = taskProxy.GetTaskList();

        // Orders by status enum value and then by id ascending, e.g. two tasks with the same
        // status and ids 5 and 3 give 3 first.
        lstTask.Sort((TaskVo a, TaskVo b) =>
        {
            enTaskStatus statusA = taskProxy.GetTaskStatus(a);
            enTaskStatus statusB = taskProxy.GetTaskStatus(b);

            if(statusA == statusB)
            {
                return (a.id) - (b.id);
            }
            else
            {
                return ((int)statusA) - ((int)statusB);
            }
        });

        // Only the first locked task in sorted order creates one placeholder row, and later locked
        // tasks are skipped; a task missing from config is skipped before this check and never
        // counts.
        bool bHasLock = false;

        foreach (TaskVo vo in lstTask)
        {
            enTaskStatus curStatus = taskProxy.GetTaskStatus(vo);

            MissionCfgVo cfgVo = cfgMission.GetMission(vo.id);
            if (cfgVo == null)
            {
                Debug.LogFormat("Task Error, Invalid task_id = {0}", vo.id);
                continue;
            }

            if(curStatus==enTaskStatus.enLock)
            {
                if(bHasLock)
                {
                    continue;
                }
                else
                {
                    bHasLock = true;
                    View.CreateTaskLockItem();
                    continue;
                }
            }

            Transform dailyTaskTrans = View.CreateTaskItem();

            DailyTaskItemView itemView = dailyTaskTrans.Add<DailyTaskItemView>();
            itemView.TaskId = vo.id;
            itemView.Activity = cfgVo.activity;
            itemView.VipOnly = cfgVo.vip_only;
            itemView.curValue = vo.value;
            itemView.destValue = cfgVo.value;
            // Config rewards are converted to the reward form the row shows.
            itemView.RewardList = ObjectUtil.RewardCfgVo2RewardVo(cfgVo.reward);

            itemView.TastStatus = curStatus;
            itemView.Name = Singleton<NativeCache>.Instance.GetTaskName(vo.id);

            itemView.InitView();
        }
        
        int curActivity = taskProxy.GetActivityValue();
        // The activity bar target is fixed at 100.
        int destActivity = 100;

        View.SetActivityProgress(curActivity, destActivity);

        //activity box
        List<MissionActivityCfgVo> lstActivityBox = new List<MissionActivityCfgVo>();
        foreach (var item in cfgMission.activity_list)
        {
            lstActivityBox.Add(item.Value);
        }

        // Boxes are sorted by ascending activity threshold so the scan below meets the lowest
        // first.
        lstActivityBox.Sort((MissionActivityCfgVo a, MissionActivityCfgVo b) =>
        {
            return a.activity.CompareTo(b.activity);
        });

        int count = 0;

        // The loop body runs once, so at most one box is shown.
        for (int i = 0; i < 1; i++)
        {
            bool hadCreateBox = false;
            //create itemView
            while (count < lstActivityBox.Count)
            {
                MissionActivityCfgVo vo = lstActivityBox[count];

                bool bOpened = taskProxy.IsBoxRewarded(vo.activity);

                // Skips opened boxes except the last one, so the lowest unopened box is shown, or
                // the last box as opened when every box is opened; with thresholds 20, 40, 60 and
                // only 20 opened, the box for 40 is shown.
                if (count != lstActivityBox.Count - 1)
                {
                    if (bOpened)
                    {
                        count++;
                        continue;
                    }
                }

                hadCreateBox = true;

                string boxIcon = Singleton<NativeCache>.Instance.GetTaskActivityBoxIcon(vo.activity);
                MissionActivityCfgVo cfgBox = cfgMission.GetActivityBox(vo.activity);
                string strReward = ItemUtil.GetRewardTips(cfgBox.reward);

                // The box gets its icon, reward text, the current activity, its threshold and
                // whether it was opened.
                View.SetActivityBox(boxIcon, strReward, curActivity, vo.activity, bOpened);

                count++;
                break;
            }
        }
    }

    /// <summary>
    /// Builds a row per stored achievement and the overall star progress; ids missing from config,
    /// or whose level has no config, are logged and skipped.
    /// </summary>
    void SetAchievementView(bool bResetScrollPosition)
    {
        View.TaskViewTab = enTaskTab.enTaskTab_Achievement;

        int totalCur = 0;
        int totalMax = 0;

        if(bResetScrollPosition)
        {
            View.ResetAchievementItemPostion();
        }

        AchievementProxy achievementProxy = AppFacade.Instance.RetrieveProxy(AchievementProxy.NAME) as AchievementProxy;

        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;

        AchievementBaseCfgVo achievementBaseCfgVo = configProxy.Cfg.Achievement;

        Dictionary<int, AchievemenInfoVo> dict = achievementProxy.GetAchievements();
        foreach (var item in dict)
        {
            int achievementId = item.Key;
            AchievemenInfoVo achievementInfo = item.Value;

            AchievementCfgVo achievementVo = achievementBaseCfgVo.GetAchievement(achievementId);
            if(achievementVo==null)
            {
                Debug.LogFormat("Achievement Error, achievement_id = {0}", achievementId);
                continue;
            }

            // The level is the star count; totals sum stars and max levels, e.g. 2 of 5 plus 5 of
            // 5 gives 7/10, and they are added before the level-info check below.
            int star = achievementInfo.level;
            totalCur += star;
            totalMax += achievementVo.max_level;

            // A maxed achievement reads its last level, so level 5 with max_level 5 uses index 4.
            int levelIndex = star >= achievementVo.max_level ? achievementVo.max_level - 1 : star;
            AchievementLevelCfgVo achievementLevelVo = achievementVo.GetLevelInfo(levelIndex);

            if (achievementLevelVo == null)
            {
                Debug.LogFormat("Achievement Error, achievement_id = {0} achievement_level = {1}", achievementId, achievementInfo.level);
                continue;
            }

            AchievementItemView itemView = View.CreateAchievementItem(achievementId);

            itemView.AchievementId = achievementId;
            itemView.Title = Singleton<NativeCache>.Instance.GetAchievementName(achievementId);
            itemView.RewardList = ObjectUtil.RewardCfgVo2RewardVo(achievementLevelVo.reward);

            itemView.FullStar = false;

            int curValue = achievementInfo.GetLevelValue(levelIndex);
            int destValue = achievementLevelVo.value;

            // A maxed achievement shows full progress by setting current equal to target, and
            // FullStar hides its reward and button.
            if (star >= achievementVo.max_level)
            {
                itemView.FullStar = true;

                levelIndex = achievementVo.max_level - 1;
                achievementLevelVo = achievementVo.GetLevelInfo(levelIndex);
                destValue = achievementLevelVo.value;
                curValue = destValue;
            }
            
            // The new-player achievement uses a text id per level, achievementId * 100 +
            // levelIndex, so id 11 at index 2 reads text 1102; others use the achievement id, and
            // both are formatted with the level's target value.
            if (achievementId == AchievementConst.NewPlayerID)
            {
                int contentTextId = achievementId * 100 + levelIndex;
                itemView.Content = string.Format(Singleton<NativeCache>.Instance.GetAchievementContent(contentTextId), achievementLevelVo.value);
            }
            else
            {
                itemView.Content = string.Format(Singleton<NativeCache>.Instance.GetAchievementContent(achievementId), achievementLevelVo.value);
            }

            itemView.Star = star;
            itemView.CurValue = curValue;
            itemView.DestValue = destValue;

            itemView.InitView();
        }

        View.SetAchievementProgress(totalCur, totalMax);
    }

    /// <summary>
    /// Redraws one row after a claim, using the same last-level clamping and full-star rules as
    /// SetAchievementView.
    /// </summary>
    void UpdateAchievementView(KeyValuePair<int,AchievemenInfoVo> vo)
    {
        int achievementId = vo.Key;
        AchievemenInfoVo achievementInfo = vo.Value;

        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        AchievementBaseCfgVo achievementBaseCfgVo = configProxy.Cfg.Achievement;
        AchievementCfgVo achievementVo = achievementBaseCfgVo.GetAchievement(achievementId);
        int Star = achievementInfo.level;
        AchievementLevelCfgVo achievementLevelVo = achievementVo.GetLevelInfo(Star >= achievementVo.max_level ? achievementVo.max_level - 1 : Star);

        AchievementItemView itemView = View.CreateAchievementItem(achievementId);

        itemView.AchievementId = achievementId;
        itemView.Title = Singleton<NativeCache>.Instance.GetAchievementName(achievementId);
        itemView.RewardList = ObjectUtil.RewardCfgVo2RewardVo(achievementLevelVo.reward);

        itemView.FullStar = false;

        // levelIndex starts unclamped and is clamped only in the maxed branch below; it feeds the
        // new-player text id.
        int levelIndex = Star;
        int CurVal = achievementInfo.GetLevelValue(Star);
        int DestVal = achievementLevelVo.value;

        if (Star >= achievementVo.max_level)
        {
            itemView.FullStar = true;

            levelIndex = achievementVo.max_level - 1;
            achievementLevelVo = achievementVo.GetLevelInfo(levelIndex);
            DestVal = achievementLevelVo.value;
            CurVal = DestVal;
        }
        
        if (achievementId == AchievementConst.NewPlayerID)
        {
            int contentTextId = achievementId * 100 + levelIndex;
            itemView.Content = string.Format(Singleton<NativeCache>.Instance.GetAchievementContent(contentTextId), achievementLevelVo.value);
        }
        else
        {
            itemView.Content = string.Format(Singleton<NativeCache>.Instance.GetAchievementContent(achievementId), achievementLevelVo.value);
        }

        // The star particle is attached now, while the row values and the overall progress are
        // applied only after a 0.8-second delay.
        var particle = PathUtil.GetParticleItem("Par_AchieveStar");

        var particleHelper = particle.GetComponent<ParticleAutoDestroyHelper>();

        Sequence s = DOTween.Sequence();
        s.PrependInterval(0.8f);
        s.OnComplete(() =>
        {
            itemView.Star = Star;
            itemView.CurValue = CurVal;
            itemView.DestValue = DestVal;

            itemView.InitView();

            // Overall achievement progress goes up by one star per claim.
            View.UpdateAchievementProgress(1);
        });
        
        // Stars outside 1 to 5 leave the particle unattached.
        itemView.AddStarEffect(Star, particle.transform);
    }

    /// <summary>
    /// Forwards a daily task claim to TaskProxy.
    /// </summary>
    void RewardDailyTask(int missionId)
    {
        TaskProxy taskProxy = AppFacade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        taskProxy.SendTaskComplete(missionId);
    }

    /// <summary>
    /// Key is the box's activity threshold and Value whether it was already claimed; an unknown
    /// threshold is logged and no preview opens.
    /// </summary>
    void OpenBoxPreview(KeyValuePair<int,bool> boxState)
    {
        int activity = boxState.Key;
        bool bWasRewarded = boxState.Value;

        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        MissionBaseCfgVo cfgMission = configProxy.Cfg.Mission;
        MissionActivityCfgVo cfgVo = cfgMission.GetActivityBox(activity);
        if(cfgVo==null)
        {
            Debug.LogFormat("Box Preview Error, Invalid activiy = {0}", activity);
            return;
        }

        View.ShowBoxPreview(bWasRewarded, activity, cfgVo.reward);
    }

    /// <summary>
    /// Forwards an activity box claim to TaskProxy.
    /// </summary>
    void RewardActivityBox(int activity)
    {
        TaskProxy taskProxy = AppFacade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        taskProxy.SendActivityBoxReward(activity);
    }

    /// <summary>
    /// Forwards an achievement claim; the reply comes back as "view_task_achievement_update".
    /// </summary>
    void RewardAchievement(int achievement)
    {
        AchievementProxy achievementProxy = AppFacade.Instance.RetrieveProxy(AchievementProxy.NAME) as AchievementProxy;

        achievementProxy.SendAchievementReward(achievement);
    }

    /// <summary>
    /// Both requests are sent without waiting for each other; the achievement reply triggers a
    /// redraw through "view_task_set_data".
    /// </summary>
    void SendInfoUpdate()
    {
        TaskProxy taskProxy = AppFacade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        taskProxy.SendTaskInfo();

        AchievementProxy achievementProxy = AppFacade.Instance.RetrieveProxy(AchievementProxy.NAME) as AchievementProxy;
        achievementProxy.SendAchievementInfo();
    }

    /// <summary>
    /// Passes the effect duration straight through to the view.
    /// </summary>
    void ShowTaskCompleteEffects(float time)
    {
        View.ShowTaskCompleteEffects(time);
    }
}
