using System;

/// <summary>
/// One guild level: guild coin to reach the next level, members allowed, daily upkeep in guild
/// coin, and reward exchanges allowed.
/// </summary>
[Serializable]
public class GuildLevelCfgVo
{
    public int upgrade_gc { get; set; }
    public int max_member { get; set; }
    public int maintenance_gc { get; set; }
    public int max_exchange_reward { get; set; }
}
