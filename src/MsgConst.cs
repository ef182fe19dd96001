/// <summary>
/// Names the message that carries a player and the cards they played; TableMgr registers
/// OnPlayCards for it.
/// </summary>
public class MsgConst
{
    public static string PLAY_CARDS = "play_cards";
}
