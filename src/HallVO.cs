/// <summary>
/// Data shapes for the hall's server notifications and roll messages. NotiType holds the names
/// matched against NotificationRes.name, NotificationData carries the per-type fields read by
/// HallMediator, AnnouncementMessage holds the two language texts, and NotiMsgVo is one entry in
/// the roll-message queue.
/// </summary>
public class NotiType
{
    public const string MAIL_NEW = "MAIL_NEW";
    // guild
    public const string GUILD_MEMBER_REQUEST = "GUILD_MEMBER_REQUEST";
    public const string GUILD_ACCEPT = "GUILD_ACCEPT";
    public const string GUILD_KICK = "GUILD_KICK";
    public const string GUILD_DISMISS = "GUILD_DISMISS";
    public const string GUILD_CHANGE_ROLE = "GUILD_CHANGE_ROLE";
    public const string MISSION_COMPLETE = "MISSION_COMPLETE";
    public const string ACHIEVEMENT_COMPLETE = "ACHIEVEMENT_COMPLETE";
    // friend
    public const string FRIEND_REQUEST = "FRIEND_REQUEST";
    public const string FRIEND_NEW = "FRIEND_NEW";
    // vip
    public const string VIP_GIFT = "VIP_UPGRADE";
    // title
    public const string TITLE_UPDATE = "TITLE_UPDATE";
    // month card
    public const string MONTH_CARD_ACTIVATED = "MONTH_CARD_ACTIVATED";
}

public class AnnouncementRes
{
    public AnnouncementMessage message { get; set; }
}

public class AnnouncementMessage
{
    public string en_US { get; set; }
    public string zh_TW { get; set; }
}

public class NotificationRes
{
    public string name { get; set; }
    public NotificationData data { get; set; }
}

public class NotificationData
{
    public int id { get; set; }
    public int uid { get; set; }
    public int mailId { get; set; }
    public int achievementId { get; set; }
    public string role { get; set; }
    public string name { get; set; }
    public int vip { get; set; }
    public int title { get; set; }
    /// <summary>
    /// Copied into the cached user info's monthCardEndDateline when MONTH_CARD_ACTIVATED arrives.
    /// </summary>
    public int endDateline { get; set; }
}

public class NotiMsgVo
{
    public NotiMsgVo()
    {

    }
	/// <summary>
	/// Sets type, name and message in one step.
	/// </summary>
	public NotiMsgVo(NotiMsgType t, string n, string m)
	{
		type = t;
		name = n;
		message = m;
	}
    public NotiMsgType type { get; set; }
	public string name { get; set; }
	public string message { get; set; }
}
