/// <summary>
/// Hand-type codes shared with the server: pass, plus one code per hand from single to straight
/// flush, including three of a kind, which enB2Rule handling here never produces. The values are
/// fixed by the agreement noted on each constant, so change them only together with the server.
/// </summary>
public class B2TableConst
{
    /// <summary>
    /// 過牌 和 server 約定好的!!!
    /// </summary>
    public const string Pass = "pass";

    /// <summary>
    /// 單張 和 server 約定好的!!!
    /// </summary>
    public const string Single = "single";

    /// <summary>
    /// 對子 和 server 約定好的!!!
    /// </summary>
    public const string Pair = "pair";

    /// <summary>
    /// 三條 和 server 約定好的!!!
    /// </summary>
    public const string Three = "three_of_a_kind";

    /// <summary>
    /// 順子 和 server 約定好的!!!
    /// </summary>
    public const string Straight = "straight";

    /// <summary>
    /// 葫蘆 和 server 約定好的!!!
    /// </summary>
    public const string Gourd = "full_house";

    /// <summary>
    /// 鐵支 和 server 約定好的!!!
    /// </summary>
    public const string FourWithSingle = "four_of_a_kind";

    /// <summary>
    /// 同花順 和 server 約定好的!!!
    /// </summary>
    public const string StraightFlush = "straight_flush";
}
