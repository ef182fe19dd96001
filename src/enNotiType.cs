/*
 * The tab of a rolling hall message that shows everyone's chat ("all"), as opposed to system
 * notices. Messages carry a NotiMsgType, so the tab is named by that type.
 */
public static class enNotiType
{
    public const NotiMsgType All = NotiMsgType.Chat;
}
