using System;

/// <summary>
/// A donation package: its number and what it costs (a currency reward type, type id and
/// quantity).
/// </summary>
[Serializable]
public class GuildCfgContributionPackageVo
{
    public int package { get; set; }
    public string type { get; set; }
    public int type_id { get; set; }
    public int quantity { get; set; }
}
