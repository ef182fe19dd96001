using System;

[Serializable]
public class FriendBaseCfgVo
{
    public int max { get; set; }
}
