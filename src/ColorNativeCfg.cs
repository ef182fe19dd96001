/// <summary>
/// A row of Configs/color: a colour name and its "#RRGGBB" value.
/// </summary>
public class ColorNativeCfg
{
    public string id { get; set; }
    public string hex { get; set; }
}
