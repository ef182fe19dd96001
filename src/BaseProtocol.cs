/// <summary>
/// Defines one lobby request: its action name, its request body and a handler for the response
/// text. AppProtocol seals Recv so subclasses implement OnRecv instead.
/// </summary>
public abstract class BaseProtocol
{
    public abstract string GetAction();

    public abstract object GetPayLoad();

    public abstract void Recv(string payload);
}

public abstract class AppProtocol : BaseProtocol
{
    public sealed override void Recv(string payload)
    {
        this.OnRecv(payload);
    }

    public abstract void OnRecv(string payload);
}
