using System;
using System.Collections.Generic;

/// <summary>
/// The gifts a player can send at the table, keyed "gift_{id}".
/// </summary>
[Serializable]
public class GiftBaseCfgVo
{
    public Dictionary<string, GiftCfgVo> list { get; set; }
}
