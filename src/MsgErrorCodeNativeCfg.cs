/// <summary>
/// A row of Configs/msg_error_code: the text of a server error code.
/// </summary>
public class MsgErrorCodeNativeCfg
{
    public string code { get; set; }
    public string cn { get; set; }
    public string tw { get; set; }
    public string en { get; set; }
}
