/// <summary>
/// A row of Configs/item. id is an item type id, or "currency_{id}" / "guild_{id}" for the other
/// reward types; effect is the opening effect of a box.
/// </summary>
public class ItemNativeCfg
{
    public string id { get; set; }
    public string icon { get; set; }
    public string effect { get; set; }
    public string name_cn { get; set; }
    public string name_tw { get; set; }
    public string name_en { get; set; }
    public string desc_cn { get; set; }
    public string desc_tw { get; set; }
    public string desc_en { get; set; }
}
