using System;
using System.Collections.Generic;

/// <summary>
/// Guild levels keyed "level_{level}", the contribution packages, and the rates that turn a
/// donation into guild coin: coins per guild coin, and coins per donated gem.
/// </summary>
[Serializable]
public class GuildBaseCfgVo
{
    public Dictionary<string, GuildLevelCfgVo> level_list { get; set; }
    public GuildContributionPackageBaseCfgVo contribution_package { get; set; }
    public int donate_coin_to_1_guild_coin { get; set; }
    public int vip_donate_1_gem_to_coin { get; set; }

    public GuildLevelCfgVo GetLevelVo(int level)
    {
        GuildLevelCfgVo vo;
        level_list.TryGetValue(string.Format("level_{0}", level), out vo);
        return vo;
    }
}
