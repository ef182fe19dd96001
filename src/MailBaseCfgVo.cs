using System;

/// <summary>
/// How long opened and unopened mails are kept, in seconds.
/// </summary>
[Serializable]
public class MailBaseCfgVo
{
    public int open_life_time { get; set; }
    public int unopen_life_time { get; set; }
}
