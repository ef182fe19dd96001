using System;

/// <summary>
/// One row of the VIP help table, in the current language. gift_desc_color holds an enColor number
/// as text.
/// </summary>
[Serializable]
public class VipHelpCfgVo
{
    public int vip_level { get; set; }
    public string gem { get; set; }
    public string gift_reward { get; set; }
    public string gift_desc_color { get; set; }
    public string benefit { get; set; }
}
