/*
 * Data shapes for the daily activity list response. result.events holds records whose id, type,
 * parameters and start and end times are all strings, and the code that reads typeId and
 * startDateline parses them as integers.
 */
using System.Collections.Generic;

/// <summary>
/// 文档：1 >> 4.6.2 每日活动列表
/// </summary>
[System.Serializable]
public class DailyActivityVo
{
    public string id { get; set; }

    public string typeId { get; set; }

    public string param1 { get; set; }

    public string param2 { get; set; }

    public string startDateline { get; set; }

    public string endDateline { get; set; }
}

public class DailyActivityList
{
    public List<DailyActivityVo> events { get; set; }
}

[System.Serializable]
public class DailyActivityRes
{
    public DailyActivityList result;
}
