using System;
using System.Collections.Generic;

/// <summary>
/// Every item type, keyed "item_{typeId}"; ConfigProxy.GetItem looks them up.
/// </summary>
[Serializable]
public class ItemBaseCfgVo
{
    public Dictionary<string, ItemCfgVo> list { get; set; }
}
