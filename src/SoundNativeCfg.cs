/// <summary>
/// A row of Configs/sound: a sound id and its clip under Resources/Sounds.
/// </summary>
public class SoundNativeCfg
{
    public string id { get; set; }
    public string name { get; set; }
}
