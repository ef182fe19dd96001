/*
 * Requests "itemList" with no payload and passes the parsed result to ItemProxy.SetBagItems
 * whenever both the response and the proxy exist.
 */
using Newtonsoft.Json;

public class ProtocolItemLisetRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "itemList";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        ItemListRes response = JsonConvert.DeserializeObject<ItemListRes>(payload);
        ItemProxy proxy = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
        if (proxy != null && response != null)
        {
            proxy.SetBagItems(response.result);
        }
    }
}
