public class MsgRes
{
    public MsgRes()
    {
    }

    public string action
    {
        get;
        set;
    }

    public string messageId
    {
        get;
        set;
    }

    public string replyMessageId
    {
        get;
        set;
    }

    public string payload
    {
        get;
        set;
    }

    public int dateline
    {
        get;
        set;
    }

    public string hash
    {
        get;
        set;
    }
}
