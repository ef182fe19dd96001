using System;
using System.Collections.Generic;

/// <summary>
/// The goods bought with gems, keyed "store_{id}" like the storeInfo prices.
/// </summary>
[Serializable]
public class StoreBaseCfgVo
{
    public Dictionary<string, StoreCfgVo> list { get; set; }
}
