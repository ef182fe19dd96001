/*
 * Holds the player's daily task state from the hall server: the task list, the current activity
 * points and the activity thresholds whose boxes were already claimed. SendTaskInfo replaces all
 * of it from a missionInfo reply, while the task-complete and box-reward requests patch it locally
 * on success, refresh the user info and notify the hall and task views. The query methods derive
 * each task's status and the counts of claimable tasks and boxes from this state together with the
 * mission config.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using PureMVC.Patterns;

/// <summary>
/// 玩家任务
/// </summary>
public class TaskProxy : Proxy
{
    public static new string NAME = "TaskProxy";


    private bool bInited = false;                                   //是否拉取过数据

    private int m_activity = 0;                                     //当前拥有活跃点

    private List<TaskVo> m_taskList = new List<TaskVo>();           //任务数据
    /// <summary>
    /// Keys are the activity thresholds of claimed boxes, which IsBoxRewarded and BoxOpenableNum
    /// test against.
    /// </summary>
    private HashSet<int> m_rewaredActivity = new HashSet<int>();    //已领取了的宝箱任务Key列表

    public TaskProxy()
        : base(NAME)
    {
    }

    ~TaskProxy()
    {
    }

    /// <summary>
    /// Replaces the whole local state rather than merging, so tasks absent from the reply
    /// disappear; only the dictionary values of status are kept.
    /// </summary>
    public void OnRecv(TaskInfoRes res)
    {
        bInited = true;

        m_activity = res.result.activity;
        //task
        m_taskList.Clear();
        foreach (var item in res.result.status)
        {
            m_taskList.Add(item.Value);
        }

        m_rewaredActivity.Clear();
        foreach (var item in res.result.rewardedActivity)
        {
            // Claimed thresholds arrive as strings; int.Parse throws on any non-numeric entry,
            // stopping the update after the set was already cleared.
            m_rewaredActivity.Add(int.Parse(item));
        }
    }

    /// <summary>
    /// 获取玩家任务数据
    /// </summary>
    public void SendTaskInfo()
    {
        // No request body is sent; the view is told to redraw only after OnRecv has replaced the
        // local state.
        NetHelper.Instance.Send<TaskInfoRes>(enServerType.Hall, "missionInfo", null,
                (findRes) =>
                {
                    OnRecv(findRes);
                    AppFacade.Instance.SendNotification("view_task_set_data");
                });
    }

    /// <summary>
    /// 更新本地任务完成状态
    /// </summary>
    /// <param name="missionId">任务ID</param>
    private bool SetTaskComplete(int missionId)
    {
        foreach (var item in m_taskList)
        {
            if (item.id == missionId)
            {
                // Stamping the current UTC time marks the task claimed, since GetTaskStatus treats
                // any positive collectDateline as enRewarded; the return value reports whether the
                // id was found.
                item.collectDateline = TimeUtil.GetUtcTime();

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    /// <param name="missionId">任务ID</param>
    public void SendTaskComplete(int missionId)
    {
        TaskCompleteReq req = new TaskCompleteReq();
        req.id = missionId;
        NetHelper.Instance.Send<TaskCompleteRes>(enServerType.Hall, "missionComplete", req,
            (res) =>
            {
                UserProxy uProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                uProxy.SendMeImportantInfo();
                // The local list is patched instead of refetched, so it already shows the claim
                // when the notifications below make the views redraw.
                SetTaskComplete(missionId);

                string tips = string.Empty;
                //活跃值
                ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
                // Activity gained comes from the mission config, not the reply; e.g. with 40
                // points and a mission worth 10, m_activity becomes 50 and tips starts with the
                // activity label followed by "+10,".
                int activity = configProxy.Cfg.Mission.GetMission(missionId).activity;
                if (activity > 0)
                {
                    m_activity += activity;

                    tips += StringUtil.GetI18nText("txt_task_activity_name") + "+" + activity + ",";
                }
                //其它奖励
                tips += ItemUtil.GetRewardTips(res.result);
                // The collected reward text is inserted into the localized obtain-tips template as
                // its first format argument.
                tips = string.Format(StringUtil.GetI18nText("txt_reward_obtain_tips"), tips);

                //弹出Tips
                float time = 1.2f;
                // The tip appears 1.5 seconds later, while time, 1.2, is sent as the body of the
                // completion effect notification.
                var seq = DOTween.Sequence();
                seq.AppendInterval(1.5f);
                seq.OnComplete(() => { TipsNoticeView.getInstance.ShowTips(tips); });

                AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
                AppFacade.Instance.SendNotification("view_task_set_data");
                AppFacade.Instance.SendNotification("view_task_show_task_effect", time);
                AppFacade.Instance.SendNotification("ui_view_task_tips_num");
            });
    }

    /// <summary>
    /// 领取活跃值宝箱奖励
    /// </summary>
    /// <param name="activity">拥有的活跃值点数</param>
    public void SendActivityBoxReward(int activity)
    {
        TaskBoxRewardReq req = new TaskBoxRewardReq();
        req.activity = activity;
        NetHelper.Instance.Send<TaskBoxRewardRes>(enServerType.Hall, "missionReward", req,
            (res) =>
            {
                UserProxy uProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                uProxy.SendMeImportantInfo();

                // The threshold sent in the request is recorded as claimed, so BoxOpenableNum
                // stops counting it and IsBoxRewarded returns true without a refetch.
                m_rewaredActivity.Add(activity);

                string tips = ItemUtil.GetRewardTips(res.result);
                tips = string.Format(StringUtil.GetI18nText("txt_reward_obtain_tips"), tips);
                // Unlike task completion, this tip is shown at once with no delay.
                TipsNoticeView.getInstance.ShowTips(tips);

                AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
                AppFacade.Instance.SendNotification("view_task_set_data");
                AppFacade.Instance.SendNotification("ui_view_task_tips_num");
            });
    }


    /********************************************查询数据*****************************************/
    /// <summary>
    /// 获取任务列表
    /// </summary>
    public List<TaskVo> GetTaskList()
    {
        return m_taskList;
    }

    /// <summary>
    /// 当前拥有的活跃值
    /// </summary>
    public int GetActivityValue()
    {
        return m_activity;
    }

    /// <summary>
    /// 某宝箱是否已经领取奖励了
    /// </summary>
    /// <param name="activity">宝箱Key</param>
    public bool IsBoxRewarded(int activity)
    {
        if (m_rewaredActivity.Contains(activity))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 可开启的宝箱数量
    /// </summary>
    public int BoxOpenableNum()
    {
        int num = 0;

        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        MissionBaseCfgVo mission = configProxy.Cfg.Mission;
        // Counts boxes whose threshold is reached and not yet claimed; e.g. thresholds 30, 60 and
        // 90 with 65 points and 30 already claimed gives 1.
        foreach (var boxItem in mission.activity_list)
        {
            var box = boxItem.Value;
            if (IsBoxRewarded(box.activity))    //已经开启了的，不计算
            {
                continue;
            }

            if (m_activity >= box.activity)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// 可领取的任务奖励
    /// </summary>
    public int TaskRewardableNum()
    {
        int num = 0;
        foreach (var item in m_taskList)
        {
            // Only enFinished counts: tasks already claimed, locked for non-VIP players or below
            // their target are excluded.
            if (enTaskStatus.enFinished == GetTaskStatus(item))
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// 获取任务奖励领取状态
    /// </summary>
    public enTaskStatus GetTaskStatus(int missionId)
    {
        TaskVo vo = GetTask(missionId);

        return GetTaskStatus(vo);
    }

    /// <summary>
    /// 获取任务奖励领取状态
    /// </summary>
    public enTaskStatus GetTaskStatus(TaskVo taskInfo)
    {
        // Checks run in order: a missing task reads as unfinished, a claim stamp wins over
        // everything, an unknown config id is logged and reads as unfinished, a VIP-only task is
        // locked for players with vip 0 or less, and only then is progress compared with the
        // config target.
        if (taskInfo == null)
        {
            return enTaskStatus.enUnfinished;
        }

        //领取了
        if (taskInfo.collectDateline > 0)
        {
            return enTaskStatus.enRewarded;
        }

        //获取任务配置
        ConfigProxy configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        MissionCfgVo missionCfg = configProxy.Cfg.Mission.GetMission(taskInfo.id);
        if (missionCfg == null)
        {
            Debug.LogFormat("Task Error, Invalid task = {0}", taskInfo.id);

            return enTaskStatus.enUnfinished;
        }

        //任务是否可领取
        if (missionCfg.vip_only)
        {
            UserProxy uProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            if (uProxy.UserInfo.vip <= 0)
            {
                return enTaskStatus.enLock;
            }            
        }

        //可领取
        if (taskInfo.value >= missionCfg.value)
        {
            // Progress 5 against a target of 5 already counts as finished, since the comparison is
            // >=.
            return enTaskStatus.enFinished;
        }

        //未完成
        return enTaskStatus.enUnfinished;
    }

    /// <summary>
    /// 获取任务
    /// </summary>
    public TaskVo GetTask(int missionId)
    {
        // Linear scan returning the first task with the id, or null, which GetTaskStatus turns
        // into enUnfinished.
        foreach (var item in m_taskList)
        {
            if (item.id == missionId)
            {
                return item;
            }
        }

        return null;
    }

}
