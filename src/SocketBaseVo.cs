public class SocketTempVo
{
    public SocketTempVo()
    {
    }

    public string action
    {
        get;
        set;
    }

    public object payload
    {
        get;
        set;
    }

    public bool reply
    {
        get;
        set;
    }
}

public class ErrorMsg
{
    public ErrorMsg()
    {
    }

    public string message
    {
        get;
        set;
    }

    public object data
    {
        get;
        set;
    }
}

public class SocketErrorMsg
{
    public SocketErrorMsg()
    {
    }

    public string code
    {
        get;
        set;
    }

    public string action
    {
        get;
        set;
    }

    public ErrorMsg error_data
    {
        get;
        set;
    }
}

public class Pong
{
    public Pong()
    {
    }
}
