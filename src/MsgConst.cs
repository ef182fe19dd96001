/// <summary>
/// Names the message that carries a player and the cards they played; TableMgr registers
/// OnPlayCards for it. The other two are the hall's timer notifications that TimerManager sends.
/// </summary>
public class MsgConst
{
    public static string PLAY_CARDS = "play_cards";
    public static string UI_VIEW_BOON_TIPS_NUM = "ui_view_boon_tips_num";
    public static string UI_VIEW_RESET_TIME = "ui_view_reset_time";
}
