/*
 * Listens on the hall server for notification_s messages, turns each JSON payload into a
 * NotificationRes and re-broadcasts it under the same name for HallMediator to handle.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class HallProxy : Proxy
{
	public new static string NAME = "HallProxy";
	/// <summary>
	/// Registration happens in the constructor, so the handler is live as soon as the proxy exists.
	/// </summary>
	public HallProxy() : base(NAME) 
	{
		RegisterMessage();
	}


	~HallProxy() 
	{
		RemoveMessage();
	}

	void OnNotification(NetMsg msg)
	{
		NotificationRes res = JsonUtil.DeserializeJsonToObject<NotificationRes>(msg.res.payload);
        AppFacade.Instance.SendNotification("notification_s", res);
    }

    void RegisterMessage()
    {
		NetHelper.Instance.Register(enServerType.Hall, "notification_s", OnNotification);
    }

    void RemoveMessage()
    {
    }
}
