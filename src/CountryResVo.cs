using System;

/// <summary>
/// A country of Configs/country: its code (as in the profiles), flag image and name.
/// </summary>
[Serializable]
public class CountryResVo
{
    public string code { get; set; }
    public string img_name { get; set; }
    public string name_cn { get; set; }
    public string name_tw { get; set; }
    public string name_en { get; set; }
}
