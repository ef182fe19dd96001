using System;
using System.Collections.Generic;

/// <summary>
/// Daily missions keyed "mission_{id}" and the activity boxes keyed "activity_{activity}".
/// </summary>
[Serializable]
public class MissionBaseCfgVo
{
    public Dictionary<string, MissionCfgVo> list { get; set; }
    public Dictionary<string, MissionActivityCfgVo> activity_list { get; set; }

    public MissionCfgVo GetMission(int id)
    {
        MissionCfgVo vo;
        list.TryGetValue(string.Format("mission_{0}", id), out vo);
        return vo;
    }

    public MissionActivityCfgVo GetActivityBox(int activity)
    {
        MissionActivityCfgVo vo;
        activity_list.TryGetValue(string.Format("activity_{0}", activity), out vo);
        return vo;
    }
}
