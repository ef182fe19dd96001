/*
 * Sorts a set of played cards into a hand by card count and rank pattern. One card is a single.
 * Two cards of the same number are a pair. Five cards are a straight or straight flush when all
 * five numbers differ, or a full house or four of a kind when only two numbers appear. Every other
 * set, including any three-card or four-card set, returns null, and callers treat null as "no
 * legal hand".
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 牌组规则工具
/// </summary>
public class B2RuleUtil
{

    /// <summary>
    /// 開局首出牌
    /// </summary>
    public static CardVo FirstCard = new CardVo(enCardNum.en3, enCardColor.Clubs);

    public static B2CardSuit GetCardSuit(CardListVo cards)
    {
        B2CardSuit suit = new B2CardSuit();
        // Pass is only a starting value. Every path that returns this suit first sets a real hand
        // rule, and rejected sets return null instead.
        suit.Rule = enB2Rule.Pass;

        List<CardVo> list = cards.GetCards();
        // The order comes from CardRule.SortInvertedOrder. The single and pair branches take
        // list[0] as the compare card, so this order decides which card of a pair ranks the hand.
        list.Sort(CardRule.SortInvertedOrder);

        int count = list.Count;
        switch (count)
        {
            case 1:
                suit.Rule = enB2Rule.Single;
                suit.CompareCard = list[0];
                return suit;
            case 2:
                CardVo card1 = list[0];
                CardVo card2 = list[1];
                if (card1.Num == card2.Num)
                {
                    suit.Rule = enB2Rule.Pair;
                    suit.CompareCard = card1;
                    return suit;
                }
                return null;
            case 3:
                return null;
            case 4:
                return null;
            case 5:
                // Counts the cards of each number. For example, 7,7,7,K,K gives {7:3, K:2}.
                Dictionary<int, int> dict = new Dictionary<int, int>();
                foreach(CardVo item in list)
                {
                    int key = (int)item.Num;
                    if(dict.ContainsKey(key))
                    {
                        dict[key] += 1;
                    }
                    else
                    {
                        dict.Add(key, 1);
                    }
                }
                int countKeyNum = dict.Count;
                // Five different numbers can only form a straight or nothing, and IsStraight
                // decides which.
                if(countKeyNum == 5)
                {
                    return IsStraight(cards);
                }
                // Two numbers in five cards split as 4+1 or 3+2. Tracing {7:3, K:2} leaves maxKey
                // at the 7 and maxValue 3, so the rule is Gourd and a 7 becomes the compare card.
                if (countKeyNum == 2)
                {
                    int maxKey = -1;
                    int maxValue = -1;
                    foreach(KeyValuePair<int,int> pair in dict)
                    {
                        if(maxValue < pair.Value)
                        {
                            maxKey = pair.Key;
                            maxValue = pair.Value;
                        }
                    }
                    suit.Rule = (maxValue == 4) ? enB2Rule.FourWithSingle : enB2Rule.Gourd;
                    // Takes the first card of the repeated number in sorted order.
                    foreach(CardVo item in list)
                    {
                        if((int)item.Num == maxKey)
                        {
                            suit.CompareCard = item;
                            return suit;
                        }
                    }
                    return suit;
                }
                // Three or four distinct numbers, such as two pairs plus one card, form no
                // five-card hand.
                return null;
        }
        return null;
    }

    /// <summary>
    /// Rechecks that there are five cards, then relies on B2AIUtil.FindStraight. An empty result
    /// means no straight, and only the first run returned is used.
    /// </summary>
    private static B2CardSuit IsStraight(CardListVo cards)
    {
        List<CardVo> list = cards.GetCards();
        if(list.Count != 5)
        {
            return null;
        }
        List<AIStraight> straightList = B2AIUtil.FindStraight(cards.GetCards());
        if(straightList.Count == 0)
        {
            return null;
        }

        HashSet<enCardColor> colorSet = new HashSet<enCardColor>();
        foreach(CardVo vo in list)
        {
            colorSet.Add(vo.Color);
        }

        // When all five cards share one suit, the straight becomes a straight flush.
        bool bStraightFlush = colorSet.Count == 1;

        AIStraight straight = straightList[0];
        B2CardSuit suit = new B2CardSuit();

        suit.Rule = bStraightFlush ? enB2Rule.StraightFlush : enB2Rule.Straight;

        // straight.Cards is looked up by number. The compare card is rebuilt from CompareNum, with
        // the suit of the first card held at that number.
        List<CardVo> cardGroup = straight.Cards[straight.CompareNum];
        suit.CompareCard = new CardVo(straight.CompareNum, cardGroup[0].Color);

        return suit;
    }
}
