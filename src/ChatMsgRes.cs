/// <summary>
/// 聊天反馈
/// </summary>
public class ChatMsgRes
{
	public int coin { get; set; }
}
