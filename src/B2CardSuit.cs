/*
 * Holds one classified hand: its rule and the card that ranks it against another hand of the same
 * rule.
 */
using UnityEngine;

///
/// B2 出牌組合
/// 
public class B2CardSuit
{
    public B2CardSuit()
    {

    }

    /// <summary>
    /// 牌面規則
    /// </summary>
    public enB2Rule Rule
    {
        get;
        set;
    }

    /// <summary>
    /// 進行牌面比較
    /// </summary>
    /// <param name="rhm"></param>
    /// <returns>小於0 = 小於您出牌、等於0 = 一樣、大於0 = 大於(贏牌)</returns>
    public enCardCompare Compare(B2CardSuit rhm)
    {
            return enCardCompare.enEqual;
    }

	/// <summary>
	/// 目前牌組比較基準牌
	/// </summary>
	public CardVo CompareCard
	{
		// B2RuleUtil.GetCardSuit sets this. For singles and pairs it is the first card after
		// sorting. For full house and four of a kind it is a card of the repeated rank.
		get;
		set;
	}
}
