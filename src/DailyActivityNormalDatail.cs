/// <summary>
/// Response shapes for normal and personal activity details. Both wrap the activity record, but the
/// normal kind keeps data as an untyped object while the personal kind carries one integer value.
/// </summary>
[System.Serializable]
public class DailyActivityNormalDatailVo
{
    public DailyActivityVo info { get; set; }

    public object data { get; set; }
}

[System.Serializable]
public class DailyActivityNormalDatailRes
{
    public DailyActivityNormalDatailVo result { get; set; } 
}

[System.Serializable]
public class DailyActivityPersionData
{
    public int value { get; set; }
}

[System.Serializable]
public class DailyActivityPersionDatailVo
{
    public DailyActivityVo info { get; set; }

    public DailyActivityPersionData data { get; set; }
}

[System.Serializable]
public class DailyActivityPersionDatailRes
{
    public DailyActivityPersionDatailVo result { get; set; } 
}
