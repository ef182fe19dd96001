/*
 * Holds the game configuration (Cfg), which the configGet answer fills during loading, and the
 * lookups over it that several screens share: item types and the player level table.
 */
using System;
using System.Collections.Generic;

public class ConfigProxy : Proxy, IProxy
{
    public static new string NAME = "ConfigProxy";

    public ConfigProxy() : base(NAME)
    {
    }

    public ConfigVo Cfg { get; set; }

    /// <summary>
    /// The item type with this type id, or null when the configuration has none.
    /// </summary>
    public ItemCfgVo GetItem(string typeId)
    {
        ItemCfgVo vo;
        Cfg.Item.list.TryGetValue(string.Format("item_{0}", typeId), out vo);
        return vo;
    }

    /// <summary>
    /// The experience that fills the given level. Levels past the end of the table use its last
    /// entry, and levels below 1 its first.
    /// </summary>
    public int GetLeveMaxExp(int level)
    {
        List<int> table = Cfg.User.level_exp;
        int index = Math.Max(0, Math.Min(table.Count - 1, level - 1));
        return table[index];
    }

    /// <summary>
    /// How full the level bar is, from 0 to 1.
    /// </summary>
    public float GetLeveExpRatio(int level, int exp)
    {
        int max = GetLeveMaxExp(level);
        if (max <= 0)
        {
            return 0f;
        }
        return Math.Max(0f, Math.Min(1f, (float)exp / max));
    }
}
