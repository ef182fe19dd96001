/*
 * Holds one seat's player: user info, state, seat, AI flag and hand. Only the local seat (Me)
 * keeps real cards. Other seats keep just a count, which is set at deal time and lowered as they
 * play, and GetHandCardCount picks the right source by seat.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player
{
    private bool m_ai;
    private BriefUserInfoVo m_userInfo;
    private List<CardVo> m_handCards = new List<CardVo>();
    /// <summary>
    /// Card count for seats whose cards are not known locally; for the local seat it follows
    /// m_handCards.Count.
    /// </summary>
    private int m_CardsCount;
    private enPlayerState m_state;
	private enTableSite m_tableSite;

    public Player()
    {
    }

    public void InitUserInfo(BriefUserInfoVo userInfo)
    {
        m_userInfo = userInfo;
    }

    /// <summary>
    /// Keeps the caller's list itself rather than a copy, so later removals change that list.
    /// </summary>
    public void InitHandCards(List<CardVo> cards)
    {
        m_handCards = cards;
        m_CardsCount = m_handCards.Count;
    }

    /// <summary>
    /// Used for other seats: only the count is recorded, and m_handCards stays as it was.
    /// </summary>
    public void InitHandCards(int cardCount)
    {
        Debug.LogFormat("{0}, 初始化{1}張", m_tableSite, cardCount);
        m_CardsCount = cardCount;
    }

    public int GetHandCardCount()
    {
        if (m_tableSite == enTableSite.Me)
        {
            return m_handCards.Count;
        }
        return m_CardsCount;
    }

    /// <summary>
    /// The local seat removes the played cards by number and suit. Other seats just subtract the
    /// number of cards played. Both then play the effect for the card pattern.
    /// </summary>
    public void PlayCards(CardListVo cards)
    {
        if (m_tableSite == enTableSite.Me)
        {
            RemoveHandCard(cards);
        }
        else
        {
            m_CardsCount -= cards.GetCards().Count;
            Debug.LogFormat("{0}, 出牌{1}張, 剩餘{2}張", m_tableSite, cards.GetCards().Count, m_CardsCount);
        }
        B2EffectMgr.Play(B2RuleUtil.GetCardSuit(cards).Rule);
    }

    public bool CheckVictory()
    {
        Debug.Log("----- 是否胜利 site :" + m_tableSite);

		// Uses the card count that GetHandCardCount picks for this seat, so it works for seats
		// that keep only a count as well as for the local seat.
		bool victory = GetHandCardCount() == 0 ? true : false;
		return victory;
    }

    public void AddHandCard(List<CardVo> cards)
    {
        foreach (var card in cards)
        {
            m_handCards.Add(card);
        }

        m_CardsCount = m_handCards.Count;
    }

    public void RemoveHandCard(CardListVo cards)
    {
        CardUtil.RemoveCards(m_handCards, cards);
        m_CardsCount = m_handCards.Count;
    }

    #region Getter Setter
    public BriefUserInfoVo UserInfo
    {
        get
        {
            return m_userInfo;
        }
        set
        {
            m_userInfo = value;
        }
    }

    public List<CardVo> HandCard
    {
        get
        {
            return m_handCards;
        }

        set
        {
            m_handCards = value;
        }
    }

    public enPlayerState State
    {
        get
        {
            return m_state;
        }
        set
        {
            m_state = value;
        }
    }

    public enTableSite Site
    {
        get
        {
            return m_tableSite;
        }

        set
        {
            m_tableSite = value;
        }
    }

    public bool AI
    {
        get
        {
            return m_ai;
        }

        set
        {
            m_ai = value;
        }
    }
    #endregion
}
