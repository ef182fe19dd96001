/*
 * Requests "configGet" with no payload. When both the parsed response and ConfigProxy exist, it
 * replaces ConfigProxy.Cfg with the response's result.config.
 */
using Newtonsoft.Json;

public class ProtocolUserUserConfigRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "configGet";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        UserConfigRes response = JsonConvert.DeserializeObject<UserConfigRes>(payload);
        ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        if (proxy != null && response != null)
        {
            proxy.Cfg = response.result.config;
        }
    }
}
