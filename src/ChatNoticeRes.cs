/// <summary>
/// 聊天广播返回
/// </summary>
public class ChatNoticeRes
{
    /// <summary>
    /// Only "public" goes to the public list; other values go to guild.
    /// </summary>
    public string channel { get; set; }
    public string message { get; set; }
    public BriefUserInfoVo userProfile { get; set; }
}
