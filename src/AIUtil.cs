/*
 * Static entry point for card-suit AI queries: every method forwards to the IAIUtil implementation
 * handed to InitAIUtil. Until that call, or after passing null, each query logs a message and
 * returns false or null, so callers must tolerate a null list or suit.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIUtil {

    /// <summary>
    /// Shared by all callers for the lifetime of the process; a later InitAIUtil call replaces it.
    /// </summary>
    private static IAIUtil m_aiUtil = null;

    public static void InitAIUtil(IAIUtil util)
    {
        m_aiUtil = util;
    }

    public static bool HasCardsSuit(Player me,List<CardVo> myCards,Player lastPlayer,CardListVo playCards)
    {
        if (m_aiUtil != null)
        {
            return m_aiUtil.HasCardsSuit(me, myCards, lastPlayer, playCards);
        }
        Debug.Log("未啟用AIUtil");
        return false;
    }

    public static List<CardListVo> GetAllCardSuit(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards)
    {
        if (m_aiUtil != null)
        {
            return m_aiUtil.GetAllCardSuit(me, myCards, lastPlayer, playCards);
        }
        Debug.Log("未啟用AIUtil");
        return null;

    }

    public static CardListVo GetBestCardSuit(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards,bool bStrategicGiveUp)
    {
        if (m_aiUtil != null)
        {
            return m_aiUtil.GetBestCardSuit(me, myCards, lastPlayer, playCards, bStrategicGiveUp);
        }

        Debug.Log("未啟用AIUtil");
        return null;
    }


}
