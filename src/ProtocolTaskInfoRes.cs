/// <summary>
/// Requests "missionInfo" with no payload, parses the reply through JsonUtil, and forwards the
/// whole TaskInfoRes to TaskProxy.OnRecv when both the response and the proxy exist.
/// </summary>
public class ProtocolTaskInfoRes : AppProtocol
{
    public sealed override string GetAction()
    {
        return "missionInfo";
    }

    public sealed override object GetPayLoad()
    {
        return null;
    }

    public sealed override void OnRecv(string payload)
    {
        TaskInfoRes response = JsonUtil.DeserializeObject<TaskInfoRes>(payload);
        TaskProxy proxy = AppFacade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        if (response != null && proxy != null)
        {
            proxy.OnRecv(response);
        }
    }
}
