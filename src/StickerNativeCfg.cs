using System.Collections.Generic;

/// <summary>
/// A row of Configs/sticker: list, fragment and smilie images, the four table faces (types 1 to
/// 4), name and description.
/// </summary>
public class StickerNativeCfg
{
    public string id { get; set; }
    public string icon { get; set; }
    public string fragment_icon { get; set; }
    public string smilie_icon { get; set; }
    public List<string> game_icon { get; set; }
    public string name_cn { get; set; }
    public string name_tw { get; set; }
    public string name_en { get; set; }
    public string desc_cn { get; set; }
    public string desc_tw { get; set; }
    public string desc_en { get; set; }
}
