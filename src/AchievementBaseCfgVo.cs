using System;
using System.Collections.Generic;

/// <summary>
/// Achievements keyed "achievement_{id}", as in the achievementInfo status.
/// </summary>
[Serializable]
public class AchievementBaseCfgVo
{
    public Dictionary<string, AchievementCfgVo> list { get; set; }

    public AchievementCfgVo GetAchievement(int id)
    {
        AchievementCfgVo vo;
        list.TryGetValue(string.Format("achievement_{0}", id), out vo);
        return vo;
    }
}
