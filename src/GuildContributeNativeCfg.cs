/// <summary>
/// A row of Configs/guild_contribute, one per donation package: icon and name.
/// </summary>
public class GuildContributeNativeCfg
{
    public string id { get; set; }
    public string icon { get; set; }
    public string name_cn { get; set; }
    public string name_tw { get; set; }
    public string name_en { get; set; }
}
