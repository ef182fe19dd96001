/// <summary>
/// A row of Configs/i18n: the text of a key in each language.
/// </summary>
public class I18nNativeCfg
{
    public string key { get; set; }
    public string cn { get; set; }
    public string tw { get; set; }
    public string en { get; set; }
}
