using System;
using System.Collections.Generic;

/// <summary>
/// Player settings. vip_list is keyed "vip_{level}" from VIP 0 upwards without gaps. level_exp is
/// the experience that fills each player level: entry 0 for level 1, entry 1 for level 2, and so on.
/// </summary>
[Serializable]
public class UserBaseCfgVo
{
    public Dictionary<string, AvatarCfgVo> avatar_list { get; set; }
    public Dictionary<string, TitleCfgVo> title_list { get; set; }
    public MonthCardCfgVo Month_card { get; set; }
    public BankruptcyCfgVo Bankruptcy { get; set; }
    public Dictionary<string, VipCfgVo> vip_list { get; set; }
    public List<int> level_exp { get; set; }

    /// <summary>
    /// Null past the highest VIP level.
    /// </summary>
    public VipCfgVo getVipVo(int level)
    {
        VipCfgVo vo;
        vip_list.TryGetValue(string.Format("vip_{0}", level), out vo);
        return vo;
    }
}
