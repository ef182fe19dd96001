/// <summary>
/// Request and response shapes for the purchase flow. A start request carries a product id and
/// channel, and the start response carries a pid. The SDK completion record reports success
/// together with order and product ids. A completion request sends the pid back, and its response
/// holds the stored order record.
/// </summary>
public class PurchaseStartReq {
    public int id { get; set; }
    public string channel { get; set; }
}
public class PurchaseStartRes
{
    public PurchaseStarResult result { get; set; }
}

public class PurchaseStarResult
{
    public int pid { get; set; }
}
public class SdkPurchaseComplete
{
    //是否支付成功
    public bool result { set; get; }
    public string orderId { set; get; }
    //商品ID（本地）
    public string productId { set; get; }
    public string pid { set; get; }
}
public class PurchaseCompleteReq
{
    public int pid { set; get; }
}
public class PurchaseCompleteRes
{
    public PurchaseCompleteResult result { set; get; }
}
public class PurchaseCompleteResult
{
    public int channelPid { set; get; }
    public int uid { set; get; }
    public string channel { set; get; }
    public int id { set; get; }
    public string productId { set; get; }
    public string status { set; get; }
    public int startDateline { set; get; }
    public int dateline { set; get; }
}
