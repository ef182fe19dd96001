/// <summary>
/// A row of Configs/vip_help, one per VIP level: gems needed, the gift text and its enColor
/// number, and the benefit text.
/// </summary>
public class VipHelpNativeCfg
{
    public int vip_level { get; set; }
    public string gem { get; set; }
    public string gift_desc_color { get; set; }
    public string gift_cn { get; set; }
    public string gift_tw { get; set; }
    public string gift_en { get; set; }
    public string benefit_cn { get; set; }
    public string benefit_tw { get; set; }
    public string benefit_en { get; set; }
}
