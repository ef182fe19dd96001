/*
 * Serializable shapes for buying with gems. A buy request sends a store id, and the buy result
 * returns a gem value and the granted rewards. Store info maps string keys to a discount and a gem
 * price.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class StoreBuyReq {
    public int id { get; set; }
}

[Serializable]
public class StoreBuyRes {
    public StoreBuyResult result { get; set; }
}

[Serializable]
public class StoreInfoRes {
    public StoreInfoResult result { get; set; }
}

[Serializable]
public class StoreDiscountPriceVo {
    public int discount { get; set; }
    public int gem { get; set; }
}

[Serializable]
public class StoreInfoResult {
    public Dictionary<string,StoreDiscountPriceVo> prices { get; set; }
}

[Serializable]
public class StoreBuyResult {
    public int gem { get; set; }
    public List<RewardVo> product { get; set; }
}
