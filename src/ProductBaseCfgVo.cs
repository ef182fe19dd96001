using System;
using System.Collections.Generic;

/// <summary>
/// The gem packs bought with real money, keyed "product_{id}".
/// </summary>
[Serializable]
public class ProductBaseCfgVo
{
    public Dictionary<string, ProductCfgVo> list { get; set; }
}
