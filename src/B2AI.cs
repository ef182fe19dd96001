/*
 * Chooses how to recommend a play from who played last. No last player means the opening play. The
 * AI's own player as last player means it leads a new round. Anyone else means it must follow. The
 * opening choice returns every held card of FirstCard's number, or null when none is held.
 */
using UnityEngine;
using System.Collections.Generic;

///
/// B2 AI
/// 
public class B2AI : MonoBehaviour
{
    /// <summary>
    /// AI機器
    /// </summary>
    private Player m_Player;

    /// <summary>
    /// 開啟對牌面分析
    /// </summary>
    public bool StatisticsCards = true;

    public B2AI(Player player)
    {
        m_Player = player;
    }

    /// <summary>
    /// 推薦出牌組合
    /// </summary>
    /// <param name="lastPlayer">上一個出牌機器</param>
    /// <param name="lastCards">上一輪牌組</param>
    /// <returns></returns>
    public CardListVo RecommandCards(Player lastPlayer, CardListVo lastCards)
    {
        //開局首出牌
        if (lastPlayer == null)
        {
            return RecommandFirstHand(m_Player.HandCard);
        }
        //獲勝機器出牌
        else if (lastPlayer == m_Player)
        {
            return RecommandNewHand(m_Player.HandCard);
        }
        //跟牌
        else
        {
            return RecommandFollowHand(m_Player.HandCard, lastCards);
        }
    }

    /// <summary>
    /// 推薦開局首出牌組合
    /// </summary>
    /// <param name="cards"></param>
    private CardListVo RecommandFirstHand(List<CardVo> cards)
    {
		// Cards are grouped by number. All cards of the opening number are returned together; for
		// example, 3 of clubs and 3 of hearts go out as a pair.
		Dictionary<enCardNum, List<CardVo>> cardNumDict = CardUtil.GetCardNumDict(cards);
		enCardNum firstCardNum = B2RuleUtil.FirstCard.Num;
		if(!cardNumDict.ContainsKey(firstCardNum))
		{
			return null;
		}
		List<CardVo> firstCardList = cardNumDict[firstCardNum];
		return new CardListVo(firstCardList);
    }

    /// <summary>
    /// 推薦新榜首出牌組合
    /// </summary>
    /// <param name="cards"></param>
    private CardListVo RecommandNewHand(List<CardVo> cards)
    {
        return null;
    }

    /// <summary>
    /// 推薦跟牌組合
    /// </summary>
    /// <param name="cards"></param>
    private CardListVo RecommandFollowHand(List<CardVo> cards, CardListVo lastCards)
    {
		return null;
	}
}
