/*
 * Requests the "userGet" action with no payload and stores the parsed result as
 * UserProxy.UserInfo. It then always sends the month-card notification, even when the response or
 * the proxy is null.
 */
using Newtonsoft.Json;

public class ProtocolUserRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "userGet";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        UserRes response = JsonConvert.DeserializeObject<UserRes>(payload);
        UserProxy proxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (proxy != null && response != null)
        {
            proxy.UserInfo = response.result;
        }
        AppFacade.Instance.SendNotification("view_month_card_set_data");
    }
}
