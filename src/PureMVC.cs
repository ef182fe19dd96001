/*
 * Interfaces for commands that run on a notification and for proxies that hold named data.
 */
#region ICommand Interface

public interface ICommand
{
    void Execute(INotification notification);
}
#endregion
#region IProxy Interface

public interface IProxy
{
    string ProxyName { get; }
    object Data { get; set; }
    void OnRegister();
    void OnRemove();
}

#endregion
