/*
 * Implements ICardRule for this game. A single card ranks by number first and suit second, with A
 * and 2 raised by 13, and both jokers count as unnecessary cards. Whole plays are compared by
 * classifying both sides with B2RuleUtil.GetCardSuit. A play succeeds only when it strictly beats
 * the last one, and a bomb hand can beat a different hand type. The three validity checks wrap
 * these comparisons in a CardRuleResult with a flag and a message.
 */
using System.Collections.Generic;

public class B2Rule : ICardRule
{

	public bool IsUnnecessaryCard(CardVo card)
	{
		if (card.Num == enCardNum.enBlackJoker || card.Num == enCardNum.enRedJoker)
		{
			return true;
		}
		return false;
	}
	

	private static int GetNumCompareValue(enCardNum num)
	{
		int rank = (int)num;
		// A and 2 get 13 added to their number value, so they compare as if they sat above the
		// other numbers.
		if (num == enCardNum.enA || num == enCardNum.en2)
		{
			rank += 13;
		}
		return rank;
	}

	private static int GetColorCompareValue(enCardColor color)
	{
		switch (color)
		{
			case enCardColor.Spades:
				return 4;
			case enCardColor.Hearts:
				return 3;
			case enCardColor.Diamonds:
				return 2;
			case enCardColor.Clubs:
				return 1;
		}
		return 0;
	}

	public static int GetCardCompareValue(CardVo card)
	{
		// The suit value is 1–4, well under 10, so the number always decides first. For example,
		// number values 5 and 6 give at most 54 and at least 61.
		return GetNumCompareValue(card.Num) * 10 + GetColorCompareValue(card.Color);
	}

	private enCardCompare GetCardCompare(int value)
	{
		// Maps the sign of a difference to greater, equal or less.
		if(value > 0)
		{
			return enCardCompare.enGreater;
		}
		if (value == 0)
		{
			return enCardCompare.enEqual;
		}
		return enCardCompare.enLess;
	}

	/// <summary>
	/// 比較卡牌大小
	/// </summary>
	/// <returns></returns>
	public enCardCompare CompareCardNum(enCardNum lhm, enCardNum rhm)
	{
		int cmp = GetNumCompareValue(lhm) - GetNumCompareValue(rhm);
		return GetCardCompare(cmp);
	}

	public enCardCompare CompareCardColor(enCardColor lhm, enCardColor rhm)
	{
		int cmp = GetColorCompareValue(lhm) - GetColorCompareValue(rhm);
		return GetCardCompare(cmp);
	}

	public enCardCompare CompareCard(CardVo lhm, CardVo rhm)
	{
		// Suit only breaks a tie in number, so equal is returned only for the same number and
		// suit.
		enCardCompare ret = CompareCardNum(lhm.Num, rhm.Num);
		if(ret == enCardCompare.enEqual)
		{
			return CompareCardColor(lhm.Color, rhm.Color);
		}
		return ret;
	}

	/// <summary>
	/// 獲取卡組
	/// </summary>
	/// <param name="cards"></param>
	/// <returns></returns>
	public static B2CardSuit GetCardSuit(CardListVo cards)
	{
		return B2RuleUtil.GetCardSuit(cards);
	}

	/// <summary>
	/// 比較兩個牌組大小
	/// </summary>
	/// <param name="lhm">本回合出的牌</param>
	/// <param name="rhm">上一輪的牌</param>
	/// <returns>小於0 = 小於您出牌、等於0 = 一樣、大於0 = 大於(贏牌)</returns>
	public enCardCompare CompareCard(CardListVo lhm, CardListVo rhm)
	{
		// A play that forms no hand on either side counts as less, so it never wins.
		B2CardSuit lSuit = B2RuleUtil.GetCardSuit(lhm);
		if(lSuit == null)
		{
			return enCardCompare.enLess;
		}
		B2CardSuit rSuit = B2RuleUtil.GetCardSuit(rhm);
		if(rSuit == null)
		{
			return enCardCompare.enLess;
		}
		// With the same hand type, only a strictly higher compare card wins. An equal compare card
		// also returns less.
		if(rSuit.Rule == lSuit.Rule)
		{
			if(CompareCard(lSuit.CompareCard, rSuit.CompareCard) == enCardCompare.enGreater)
			{
				return enCardCompare.enGreater;
			}
			else
			{
				return enCardCompare.enLess;
			}
		}

		// A straight flush beats any hand of a different type.
		if(lSuit.Rule == enB2Rule.StraightFlush)
		{
			return enCardCompare.enGreater;
		}

		// Four of a kind beats any other hand type except a straight flush. Every other mix of
		// types, such as a full house on a straight, returns less.
		if(lSuit.Rule == enB2Rule.FourWithSingle && rSuit.Rule != enB2Rule.StraightFlush)
		{
			return enCardCompare.enGreater;
		}

		return enCardCompare.enLess;
	}

	public CardRuleResult FirstHandValid(List<CardVo> selectCards)
	{
		CardRuleResult ret = new CardRuleResult();

		CardListVo cards = new CardListVo(selectCards);
		B2CardSuit suit = B2RuleUtil.GetCardSuit(cards);
		if(suit == null)
		{
			ret.Valid = false;
			ret.ErrorCode = "無法組成任何卡組";
			return ret;
		}

		// The required card is matched by number and suit, so any card equal to FirstCard passes,
		// whatever the instance.
		foreach (CardVo vo in selectCards)
		{
			if(vo.Num == B2RuleUtil.FirstCard.Num && vo.Color == B2RuleUtil.FirstCard.Color)
			{
				ret.Valid = true;
				ret.ErrorCode = string.Empty;
				return ret;
			}
		}
		ret.Valid = false;
		ret.ErrorCode = "第一輪出牌必須包含梅花3";
		return ret;
	}

	public CardRuleResult NewHandValid(List<CardVo> selectCards, CardListVo lastCards)
	{
		CardRuleResult ret = new CardRuleResult();

		CardListVo cards = new CardListVo(selectCards);
		// When leading a new round, any set that forms a hand is valid.
		B2CardSuit suit = B2RuleUtil.GetCardSuit(cards);
		if (suit == null)
		{
			ret.Valid = false;
			ret.ErrorCode = "無法組成任何卡組";
			return ret;
		}
		ret.Valid = true;
		ret.ErrorCode = string.Empty;
		return ret;
	}

    public CardRuleResult FollowHandValid(List<CardVo> selectCards, CardListVo lastCards)
    {
        CardListVo cards = new CardListVo(selectCards);
        // Valid only when CompareCard returns enGreater. A set that forms no hand also gets this
        // same rejection message.
        enCardCompare compare = this.CompareCard(cards, lastCards);
        CardRuleResult ret = new CardRuleResult();
        if (compare == enCardCompare.enGreater)
        {
            ret.Valid = true;
            ret.ErrorCode = string.Empty;
        }
        else
        {
            ret.Valid = false;
            ret.ErrorCode = "點數沒有大過上家";
        }
        return ret;
    }
}
