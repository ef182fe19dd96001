using System;
using System.Collections.Generic;

/// <summary>
/// Goods for gem: the price, whether only VIPs see it, and what it gives (the first entry is
/// shown).
/// </summary>
[Serializable]
public class StoreCfgVo
{
    public int id { get; set; }
    public int gem { get; set; }
    public bool vip_only { get; set; }
    public List<RewardCfgVo> store_product { get; set; }
}
