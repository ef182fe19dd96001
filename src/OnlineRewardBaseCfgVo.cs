using System;
using System.Collections.Generic;

/// <summary>
/// Online rewards run from level 0 to max_level - 1; level_list is keyed "level_{level}".
/// </summary>
[Serializable]
public class OnlineRewardBaseCfgVo
{
    public int max_level { get; set; }
    public Dictionary<string, OnlineRewardCfgVo> level_list { get; set; }

    public OnlineRewardCfgVo GetLevelVo(int level)
    {
        OnlineRewardCfgVo vo;
        level_list.TryGetValue(string.Format("level_{0}", level), out vo);
        return vo;
    }
}
