/*
 * Requests "friendInfo" with no payload and forwards the whole parsed FriendInfoRes, not just its
 * result, to FriendProxy.OnRecv.
 */
using Newtonsoft.Json;

public class ProtocolFriendLisetRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "friendInfo";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        FriendInfoRes response = JsonConvert.DeserializeObject<FriendInfoRes>(payload);
        FriendProxy proxy = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        if (proxy != null && response != null)
        {
            proxy.OnRecv(response);
        }
    }
}
