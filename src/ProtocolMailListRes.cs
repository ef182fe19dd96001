/*
 * Requests "mailList" and passes the parsed result list to MailProxy.SetMails. Nothing is stored
 * when the proxy, the response or its result is null.
 */
using Newtonsoft.Json;

public class ProtocolMailListRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "mailList";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        MailListRes response = JsonConvert.DeserializeObject<MailListRes>(payload);
        MailProxy proxy = AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy;
        if (proxy != null && response != null && response.result != null)
        {
            proxy.SetMails(response.result);
        }
    }
}
