/// <summary>
/// A row of Configs/vip, one per enVipBenefit number: icon, name and description format.
/// </summary>
public class VipNativeCfg
{
    public string id { get; set; }
    public string icon { get; set; }
    public string name_cn { get; set; }
    public string name_tw { get; set; }
    public string name_en { get; set; }
    public string desc_cn { get; set; }
    public string desc_tw { get; set; }
    public string desc_en { get; set; }
}
