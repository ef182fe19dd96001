/// <summary>
/// Requests "guildUserInfo" with no payload, parses the reply through JsonUtil, and always passes
/// the result to GuildProxy.OnRecv.
/// </summary>
public class ProtocolGuildUserInfoRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "guildUserInfo";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        GuildUserInfoRes response = JsonUtil.DeserializeObject<GuildUserInfoRes>(payload);
        GuildProxy proxy = AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;

        proxy.OnRecv(response);
    }
}
