using System;
using System.Collections.Generic;

/// <summary>
/// One VIP level. benefit is keyed by the enVipBenefit number; reward is the level's gift.
/// </summary>
[Serializable]
public class VipCfgVo
{
    public int level { get; set; }
    public int gem_need { get; set; }
    public Dictionary<int, VipBenefitVo> benefit { get; set; }
    public List<RewardCfgVo> reward { get; set; }
}
