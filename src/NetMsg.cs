/// <summary>
/// socket 消息包裝類
/// </summary>
using UnityEngine;

public class NetMsg
{
    public NetMsg(MsgRes res)
    {
        this.res = res;
    }

    public MsgRes res { set; get; }
}
