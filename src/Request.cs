/*
 * Plain property bags for a gift request, its reply, and a notice naming sender and receiver.
 */
using System.Xml.Serialization;


public class GameGiftReq 
{
    public int to { get; set; }
    public int id { get; set; }
}

public class GameGiftRes 
{
    public GameGiftResult result { get; set; }
}

public class GameGiftResult 
{
    public int to { get; set; } 
    public int giftId { get; set; }
    public int coin { get; set; } 
    public int giftPoint { get; set; }
}

/// <summary>
/// Unlike GameGiftResult, this carries both fromPlayer and toPlayer.
/// </summary>
public class GameNotiGiftRes 
{
    public int fromPlayer { get; set; }
    public int toPlayer { get; set; }
    public int giftId { get; set; }
    public int coin { get; set; } 
    public int giftPoint { get; set; }
}
