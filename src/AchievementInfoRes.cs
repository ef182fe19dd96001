/*
 * Data shapes for the achievement network calls and the localized achievement text. The info
 * response maps string keys such as "achievement_11" to progress records; AchievementProxy pulls
 * the number out of each key, while GetAchievementInfoVo builds the same key form for a single
 * lookup. The reward request carries one id, and its response carries the granted rewards and a
 * level.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Localized icon, name and description text for one achievement, with one field per language.
/// </summary>
public class AchievementNativeCfg
{
    public string id { get; set; }
    public string icon { get; set; }
    public string name_cn { get; set; }
    public string name_tw { get; set; }
    public string name_en { get; set; }
    public string desc_cn { get; set; }
    public string desc_tw { get; set; }
    public string desc_en { get; set; }
}

//Vo begin///
public class AchievementInfoLevelVo
{
    public int level_0 { get; set; }
    public int level_1 { get; set; }
    public int level_2 { get; set; }
    public int level_3 { get; set; }
    public int level_4 { get; set; }
    public int level_5 { get; set; }
}

/// <summary>
/// Progress for one achievement: value holds the progress recorded per level and level is the
/// current level, which the task screen shows as stars.
/// </summary>
public class AchievemenInfoVo
{
    public AchievementInfoLevelVo value { get; set; }
    public int level { get; set; }

    /// <summary>
    /// Levels 1 to 5 pick the matching field; any other number, including 0, negatives or values
    /// above 5, falls back to level_0.
    /// </summary>
    public int GetLevelValue(int lv)
    {
        if (lv == 5) return value.level_5;
        if (lv == 4) return value.level_4;
        if (lv == 3) return value.level_3;
        if (lv == 2) return value.level_2;
        if (lv == 1) return value.level_1;
        return value.level_0;
    }
}

[Serializable]
public class AchievementInfoResult
{
    public Dictionary<string,AchievemenInfoVo> status { get; set; }

    public AchievemenInfoVo GetAchievementInfoVo(int achievementId)
    {
        // For id 11 the key becomes "achievement_11".
        string key = string.Format("achievement_{0}", achievementId);

        // An unknown id gives null rather than an exception; status itself must be non-null.
        if(status.ContainsKey(key))
        {
            return status[key];
        }
        else
        {
            return null;
        }
    }
}

[Serializable]
public class AchievementInfoRes
{
    public AchievementInfoResult result { get; set; }
}

[Serializable]
public class AchievementRewardReq
{
    public int id { get; set; }
}

[Serializable]
public class AchievementRewardResult
{
    /// <summary>
    /// A new result starts with an empty reward list instead of null.
    /// </summary>
    public AchievementRewardResult()
    {
        this.reward = new List<RewardVo>();
    }
    
    public List<RewardVo> reward { get; set; }
    public int level { get; set; }
}

[Serializable]
public class AchievementRewardRes
{
    public AchievementRewardRes()
    {
        // A new response starts with an empty result object, so result is not null before it is
        // filled.
        this.result = new AchievementRewardResult();
    }
    public AchievementRewardResult result { get; set; }
}
