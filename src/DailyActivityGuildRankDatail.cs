/*
 * Data shapes for the guild ranking detail response. The result pairs the activity record with a
 * list of guild entries, each holding an integer rank and value and a guild profile, plus an
 * integer value at list level.
 */
using System.Collections.Generic;

[System.Serializable]
public class DailyActivityGuildRankDatailRes
{
    public DailyActivityGuildRankDatailVo result { get; set; } 
}

[System.Serializable]
public class DailyActivityGuildRankDatailVo
{
    public DailyActivityVo info { get; set; }

    public ActivityGuildList data { get; set; }
}

[System.Serializable]
public class ActivityGuildList
{
    public List<ActivityGuildVo> list { get; set; }
    public int value { get; set; }
}

[System.Serializable]
public class ActivityGuildVo
{
    public int eventId { get; set; }
    
    public int roleId { get; set; }
    
    public int value { get; set; }
    
    public int rank { get; set; }
    
    public GuildInfoProfile profile { get; set; }
}
