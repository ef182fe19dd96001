/*
 * Request and response shapes for activity details. The request carries only the activity id. The
 * player-rank response pairs the activity record with an ActivityRoleList, whose entries keep
 * roleId and value as strings while rank is an integer, unlike the all-integer guild entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class DailyActivityDetailReq
{
    public string id { get; set; }
}

[System.Serializable]
public class ActivityRoleVo
{
    public string roleId { get; set; }
    
    public string value { get; set; }
    
    public int rank { get; set; }
    
    public BriefUserInfoVo profile { get; set; }
}

[System.Serializable]
public class DailyActivityRankDataiData
{
    public List<ActivityRoleVo> list { get; set; }
    public string value { get; set; }
}

[System.Serializable]
public class ActivityRoleList
{
    public List<ActivityRoleVo> list { get; set; }
    public string value { get; set; }
}


[System.Serializable]
public class DailyActivityRankDatailVo
{
    public DailyActivityVo info { get; set; }

    public ActivityRoleList data { get; set; }
}

[System.Serializable]
public class DailyActivityRankDatailRes
{
    public DailyActivityRankDatailVo result { get; set; } 
}
