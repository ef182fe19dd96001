/// <summary>
/// A row of Configs/title: the title image, its name, its description and the "{0} days left"
/// format.
/// </summary>
public class TitleResVo
{
    public string id { get; set; }
    public string img_name { get; set; }
    public string name_cn { get; set; }
    public string name_tw { get; set; }
    public string name_en { get; set; }
    public string desc_cn { get; set; }
    public string desc_tw { get; set; }
    public string desc_en { get; set; }
    public string time_cn { get; set; }
    public string time_tw { get; set; }
    public string time_en { get; set; }
}
