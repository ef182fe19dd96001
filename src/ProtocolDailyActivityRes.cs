/*
 * Requests "eventInfo" with no payload and passes result.events from the parsed response to
 * ActivityProxy.SetActivityInfo when both the response and the proxy exist.
 */
using Newtonsoft.Json;

public class ProtocolDailyActivityRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "eventInfo";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        var response = JsonConvert.DeserializeObject<DailyActivityRes>(payload);
        var proxy = AppFacade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;
        if (response != null && proxy != null)
        {
            proxy.SetActivityInfo(response.result.events);
        }
    }
}
