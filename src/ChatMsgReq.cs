/// <summary>
/// 聊天请求
/// </summary>
public class ChatMsgReq
{
    public string channel { get; set; }
    public string message { get; set; }
}
