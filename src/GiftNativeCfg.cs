/// <summary>
/// A row of Configs/gift: the icon, the table animation and the name of a gift.
/// </summary>
public class GiftNativeCfg
{
    public string id { get; set; }
    public string icon { get; set; }
    public string animation { get; set; }
    public string name_cn { get; set; }
    public string name_tw { get; set; }
    public string name_en { get; set; }
}
