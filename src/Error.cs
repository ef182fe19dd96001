public class MsgReq
{
    public MsgReq()
    {
    }

    public string action
    {
        get;
        set;
    }

    public string payload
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

public class NetMsgError
{
    public NetMsgError()
    {


    }
    public NetMsgErrorVo error { set; get; }
}

public class NetMsgErrorVo
{
    public NetMsgErrorVo()
    {
    }

    public string code
    {
        set;
        get;
    }

    public string message
    {
        set;
        get;
    }

    /// <summary>
    /// 错误数据
    /// </summary>
    public NetMsgErrorData data
    {
        set;
        get;
    }


}
public class NetMsgErrorData
{
    public NetMsgErrorData()
    {
    }
    public string originalCode
    {
        set;
        get;
    }
}
