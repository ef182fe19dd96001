/// <summary>
/// Requests "achievementInfo" with no payload, parses the reply through JsonUtil, and forwards the
/// whole AchievementInfoRes to AchievementProxy.OnRecv when both values exist.
/// </summary>
public class ProtocolAchievementInfoRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "achievementInfo";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        AchievementInfoRes response = JsonUtil.DeserializeObject<AchievementInfoRes>(payload);
        AchievementProxy proxy = AppFacade.Instance.RetrieveProxy(AchievementProxy.NAME) as AchievementProxy;
        if (response != null && proxy != null)
        {
            proxy.OnRecv(response);
        }
    }
}
