/*
 * The kind of a rolling table message that players wrote, as opposed to system notices. Messages
 * carry a NotiMsgType, so the kind is named by that type.
 */
public static class ChatType
{
    public const NotiMsgType mine = NotiMsgType.Chat;
}
