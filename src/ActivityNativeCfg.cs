/// <summary>
/// A row of Configs/activity, one per enActivity number: the bar and mini images, the reward icon,
/// the title and the description format.
/// </summary>
public class ActivityNativeCfg
{
    public string id { get; set; }
    public string icon { get; set; }
    public string icon_mini { get; set; }
    public string reward_icon { get; set; }
    public string name_cn { get; set; }
    public string name_tw { get; set; }
    public string name_en { get; set; }
    public string desc_cn { get; set; }
    public string desc_tw { get; set; }
    public string desc_en { get; set; }
}
