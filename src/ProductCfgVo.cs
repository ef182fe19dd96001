using System;

/// <summary>
/// A gem pack. price is not configured: StoreProxy sets it from the prices the SDK reports, or to
/// "error" when there is none.
/// </summary>
[Serializable]
public class ProductCfgVo
{
    public int id { get; set; }
    public int gem { get; set; }
    public string price { get; set; }
    public bool first_double { get; set; }
    public ProductCfgChannel channel { get; set; }
}
