/*
 * Requests "signInInfo" with no payload and passes only the parsed result to SignInProxy.OnRecv
 * when both the response and the proxy exist.
 */
using Newtonsoft.Json;

public class ProtocolSignInRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "signInInfo";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        var response = JsonConvert.DeserializeObject<SignInInfoRes>(payload);
        var proxy = AppFacade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        if (proxy != null && response != null)
        {
            proxy.OnRecv(response.result);
        }
    }
}
