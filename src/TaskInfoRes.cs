/*
 * Request and response shapes for the daily task server calls: task info with the activity total,
 * the list of claimed box activities and per-task progress keyed by string; completing one task by
 * id; and claiming an activity box by activity value. Both reward responses start with an empty
 * reward list rather than null.
 */
using System;
using System.Collections.Generic;

//Vo begin///
[Serializable]
public class TaskVo
{
    public int id { get; set; }
    public int value { get; set; }
    public int collectDateline { get; set; }
}

public class TaskInfoResult
{
    public int activity { get; set; }
    public List<string> rewardedActivity { get; set; }
    /// <summary>
    /// Per-task progress keyed by string; value is compared with the config target on the task
    /// screen.
    /// </summary>
    public Dictionary<string, TaskVo> status { get; set; }
}

[Serializable]
public class TaskInfoRes
{
    public TaskInfoResult result;
}

[Serializable]
public class TaskCompleteReq
{
    public int id { get; set; }
}

[Serializable]
public class TaskCompleteRes
{
    public TaskCompleteRes()
    {
        this.result = new List<RewardVo>();
    }

    public List<RewardVo> result { get; set; }
}

[Serializable]
public class TaskBoxRewardReq
{
    public int activity { get; set; }
}

[Serializable]
public class TaskBoxRewardRes
{
    public TaskBoxRewardRes()
    {
        this.result = new List<RewardVo>();
    }

    public List<RewardVo> result { get; set; }
}
