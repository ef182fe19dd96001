/*
 * Deserialization shapes for a purchase-list response: a result holding products keyed by string,
 * each with id, rewards and stamp tags.
 */
using System.Collections.Generic;

public class PurchaseGetRes
{
    public PurchaseGetResult result { get; set; }
}
public class PurchaseGetResult
{
    public Dictionary<string, PurchaseGetProducts> products { get; set; }
}
public class PurchaseGetProducts
{
    public int id { get; set; }
    public List<RewardVo> reward { get; set; }
    public List<string> stamp { get; set; }
}
