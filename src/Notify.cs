/*
 * Notification names of the rank screen, equal to their NotiConst values.
 */
public class Notify
{
    public const string VIEW_RANK = NotiConst.COMMAND_RANK;
    public const string VIEW_RANK_UPDATE_CURRANK = NotiConst.VIEW_RANK_UPDATE_CURRANK;
    public const string VIEW_RANK_TAB_ON = NotiConst.VIEW_RANK_TAB_ON;
    public const string VIEW_RANK_REFRESH_DATA = NotiConst.VIEW_RANK_REFRESH_DATA;
}
