/*
 * Models playing cards as a number and a suit, and hands every size comparison to the one static
 * rule object held by CardRule, so InitRule must run before any card is compared or sorted.
 * CardUtil builds the full deck, minus any card the rule filters out, and searches, groups and
 * edits card lists. CardsShuffleMgr shuffles such a deck once when it is built and deals from its
 * front. CardsStatisticsMgr starts from the same deck, removes each played card and keeps a
 * timestamped log of plays. Throughout, cards are matched by number and suit, never by object
 * identity.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardNum
{
	public CardNum(enCardNum num)
	{
		Num = num;
	}

	/// <summary>
	/// Wraps around: K gives A, so runs can be treated as circular.
	/// </summary>
	public enCardNum GetNext()
	{
        return Num >= enCardNum.enK ? enCardNum.enA : Num + 1;
	}

	/// <summary>
	/// Wraps the other way: A gives K.
	/// </summary>
	public enCardNum GetPrev()
	{
        return Num <= enCardNum.enA ? enCardNum.enK : Num - 1;
    }

	/// <summary>
	/// The result depends entirely on the rule installed through CardRule.InitRule.
	/// </summary>
	public enCardCompare Compare(CardNum rhs)
	{
		return CardRule.CompareCardNum(Num, rhs.Num);
	}

	public enCardNum Num { set; get; }
}

public class CardColor
{
	public CardColor(enCardColor color)
	{
		Color = color;
	}

	public enCardCompare Compare(CardColor rhs)
	{
		return CardRule.CompareCardColor(Color, rhs.Color);
	}

	public enCardColor Color { set; get; }
}

public class CardVo
{
    public CardVo(enCardNum num, enCardColor color)
    {
        Num = num;
        Color = color;
    }

    //对比卡牌
    public enCardCompare Compare(CardVo rhs)
    {
        return CardRule.CompareCard(this, rhs);
    }

    public enCardNum GetNextNum()
    {
        return GetNextNum(Num);
    }

    public enCardNum GetPrevNum()
    {
        return GetPrevNum(Num);
    }
    /// <summary>
    /// Static form of the same circular step, usable without an instance; for example Q gives K and
    /// K gives A.
    /// </summary>
    public static enCardNum GetNextNum(enCardNum num)
    {
        return (num >= enCardNum.enK) ? enCardNum.enA : (num + 1);
    }

    public static enCardNum GetPrevNum(enCardNum num)
    {
        return (num <= enCardNum.enA) ? enCardNum.enK : (num - 1);
    }

    /// <summary>
    /// Builds "suit-number" text such as "hearts-10". Jokers carry the None suit, which matches no
    /// suit case, so their text starts with the dash.
    /// </summary>
    public override string ToString()
    {
        string s = string.Empty;
        switch (Color)
        {
            case enCardColor.Clubs:
                s += "clubs";
                break;
            case enCardColor.Diamonds:
                s += "diamonds";
                break;
            case enCardColor.Hearts:
                s += "hearts";
                break;
            case enCardColor.Spades:
                s += "spades";
                break;
        }
        s += "-";
        switch (Num)
        {
            case enCardNum.enA:
                s += "A";
                break;
            case enCardNum.en2:
                s += "2";
                break;
            case enCardNum.en3:
                s += "3";
                break;
            case enCardNum.en4:
                s += "4";
                break;
            case enCardNum.en5:
                s += "5";
                break;
            case enCardNum.en6:
                s += "6";
                break;
            case enCardNum.en7:
                s += "7";
                break;
            case enCardNum.en8:
                s += "8";
                break;
            case enCardNum.en9:
                s += "9";
                break;
            case enCardNum.en10:
                s += "10";
                break;
            case enCardNum.enJ:
                s += "J";
                break;
            case enCardNum.enQ:
                s += "Q";
                break;
            case enCardNum.enK:
                s += "K";
                break;
            case enCardNum.enBlackJoker:
                s += "小王";
                break;
            case enCardNum.enRedJoker:
                s += "大王";
                break;
        }
        return s;
    }

    public enCardNum Num { set; get; }
    //花色
    public enCardColor Color { set; get; }
}

public class CardListVo
{
    /// <summary>
    /// Starts empty so the parameterless constructor yields a list on which Empty returns true.
    /// </summary>
    private List<CardVo> m_cards = new List<CardVo>();
    public CardListVo()
    {
        
    }
    /// <summary>
    /// Sorts the caller's list in place and keeps that same list, so the caller sees the new order.
    /// The sort needs the rule to be installed already.
    /// </summary>
    public CardListVo(List<CardVo> cards)
    {
        m_cards = cards;
        m_cards.Sort((CardVo lhm, CardVo rhm) =>
        {
            return CardRule.SortCommonRule(lhm, rhm);
        });
    }
        
    /// <summary>
    /// Returns a copy, so callers can add or remove entries without changing the stored cards.
    /// </summary>
    public List<CardVo> GetCards()
    {
        return new List<CardVo>(m_cards);
    }

    /// <summary>
    /// Returns the first card with that number in sorted order, or null if there is none.
    /// </summary>
    public CardVo GetCard(enCardNum num)
    {
        return CardUtil.GetCard(m_cards, num);
    }

    public List<CardVo> GetCards(enCardNum num)
    {
        return CardUtil.GetCards(m_cards, num);
    }

    public bool Empty()
    {
        if (m_cards.Count == 0)
            return true;
        return false;
    }

    /// <summary>
    /// Compares whole card groups through the rule's list overload.
    /// </summary>
    public enCardCompare Compare(CardListVo rhs)
    {
        return CardRule.CompareCardList(this, rhs);
    }
}

public class CardRuleResult
{
    public bool Valid { set; get; }
    public string ErrorCode { set; get; }
}
/// <summary>
/// 卡牌规则
/// </summary>
public class CardRule
{
    /// <summary>
    /// Stays null until InitRule is called. Every method below except IsUnnecessaryCard uses it
    /// without a null check.
    /// </summary>
    private static ICardRule m_rule = null;
    public static void InitRule(ICardRule rule)
    {
        m_rule = rule;
    }
    //判断卡牌数字大小
    public static enCardCompare CompareCardNum(enCardNum lhm, enCardNum rhm)
    {
        return m_rule.CompareCardNum(lhm, rhm);
    }
    //判断卡牌花色大小
    public static enCardCompare CompareCardColor(enCardColor lhm, enCardColor rhm)
    {
        return m_rule.CompareCardColor(lhm, rhm);
    }
    //判断牌大小
    public static enCardCompare CompareCard(CardVo lhm, CardVo rhm)
    {
        return m_rule.CompareCard(lhm, rhm);
    }
    //判断牌组大小
    public static enCardCompare CompareCardList(CardListVo lhm, CardListVo rhm)
    {
        return m_rule.CompareCard(lhm, rhm);
    }

    //判断牌在发牌时是否该被过滤
    public static bool IsUnnecessaryCard(CardVo card)
    {
        if (m_rule != null)
        {
            return m_rule.IsUnnecessaryCard(card);
        }
        return false;
    }

    //排序
    public static int SortOrder(CardVo lhm, CardVo rhm)
    {
        enCardCompare compare = m_rule.CompareCard(lhm, rhm);
        return (int)compare;
    }

    public static int SortInvertedOrder(CardVo lhm, CardVo rhm)
    {
        enCardCompare compare = m_rule.CompareCard(lhm, rhm);
        return -(int)compare;
    }

    /// <summary>
    /// Orders by number first and uses suit only to break ties. The result is negated, so the order
    /// is the reverse of the rule's own comparison, just as in SortInvertedOrder.
    /// </summary>
    public static int SortCommonRule(CardVo lhm, CardVo rhm)
    {
        enCardCompare compare = m_rule.CompareCardNum(lhm.Num, rhm.Num);
        if (compare == enCardCompare.enEqual)
        {
            compare = m_rule.CompareCardColor(lhm.Color, rhm.Color);
        }
        return -(int)compare;
    }

    public static CardRuleResult IsValidCards(Player myPlayer, List<CardVo> selectCards, Player lastPlayer, CardListVo lastCards)
    {
        if (selectCards == null || selectCards.Count == 0)
        {
            return new CardRuleResult() { Valid = false, ErrorCode = "出牌不能為空" };
        }
        if (lastPlayer == null)
        {
            // 新的一輪牌局出牌
            return m_rule.FirstHandValid(selectCards);
        }
        if (lastPlayer == myPlayer)
        {
            // 繼續自己的輪次, 任意出牌
            return m_rule.NewHandValid(selectCards, lastCards);
        }

        // 别人被动接牌
        return m_rule.FollowHandValid(selectCards, lastCards);
    }

    public CardRule()
    {
    }
}
/// <summary>
/// 牌面的通用操作
/// </summary>
public class CardUtil
{
    /// <summary>
    /// Deck order follows this array, so built decks run from A up to the jokers.
    /// </summary>
    public static enCardNum[] NumArray = {enCardNum.enA , enCardNum.en2 , enCardNum.en3 , enCardNum.en4 , enCardNum.en5 , enCardNum.en6 , enCardNum.en7 , enCardNum.en8 , enCardNum.en9 , enCardNum.en10 , enCardNum.enJ , enCardNum.enQ , enCardNum.enK , enCardNum.enBlackJoker , enCardNum.enRedJoker };
    public static enCardColor[] ColorArray = { enCardColor.Clubs, enCardColor.Diamonds, enCardColor.Hearts, enCardColor.Spades};

    /// <summary>
    /// Linear search that returns the first card with that number, or null.
    /// </summary>
    public static CardVo GetCard(List<CardVo> list, enCardNum num)
    {
        foreach (var item in list)
        {
            if (item.Num == num)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Only checks whether a card with both this number and this suit exists; it does not return
    /// the card.
    /// </summary>
    public static bool GetCard(List<CardVo> list, enCardNum num, enCardColor color)
    {
        foreach (var item in list)
        {
            if (item.Num == num && item.Color == color)
            {
                return true;
            }
        }

        return false;
    }

    public static bool HasCard(List<CardVo> list, CardVo card)
    {
        return GetCard(list, card.Num, card.Color);
    }

    public static bool HasCard(CardListVo cardListVo, CardVo card)
    {
        List<CardVo> cards = cardListVo.GetCards();
        return HasCard(cards, card);
    }

    public static List<CardVo> GetCards(List<CardVo> list, enCardNum num)
    {
        List<CardVo> result = new List<CardVo>();
        foreach (var item in list)
        {
            if (item.Num == num)
            {
                result.Add(item);
            }
        }

        return result;
    }

    public static void AddCard(List<CardVo> list, CardVo vo)
    {
        list.Add(vo);
    }

    public static void AddCards(List<CardVo> list, List<CardVo> addList)
    {
        foreach (var item in addList)
        {
            AddCard(list, item);
        }
    }

    /// <summary>
    /// Removes only the first card that matches by number and suit. Returning at once also ends the
    /// loop before the changed list is enumerated again.
    /// </summary>
    public static void RemoveCard(List<CardVo> list, CardVo vo)
    {
        foreach (var item in list)
        {
            if (item.Num == vo.Num && item.Color == vo.Color)
            {
                list.Remove(item);
                return;
            }
        }
    }

    /// <summary>
    /// Each entry in removeList removes one match, so duplicate entries remove duplicate cards.
    /// </summary>
    public static void RemoveCards(List<CardVo> mylist, List<CardVo> removeList)
    {
        foreach (var item in removeList)
        {
            RemoveCard(mylist, item);
        }
    }

    public static void RemoveCards(List<CardVo> mylist, CardListVo cards)
    {
        List<CardVo> removeList = cards.GetCards();
        RemoveCards(mylist, removeList);
    }

    public static void AddCardListVo(List<CardListVo> list, List<CardListVo> addLi)
    {
        foreach (var cards in addLi)
        {
            list.Add(cards);
        }
    }

    // 根据牌的大小分组
    public static Dictionary<enCardNum, List<CardVo>> GetCardNumDict(List<CardVo> cardList)
    {
        Dictionary<enCardNum, List<CardVo>> result = new Dictionary<enCardNum, List<CardVo>>();
        foreach (var card in cardList)
        {
            if (result.ContainsKey(card.Num))
            {
                result[card.Num].Add(card);
            }
            else
            {
                List<CardVo> list = new List<CardVo>();
                list.Add(card);
                result.Add(card.Num, list);
            }
        }

        return result;
    }

    public static bool HasColor(List<CardVo> cardList, enCardColor color)
    {
        if (cardList == null)
        {
            return false;
        }

        foreach (var card in cardList)
        {
            if (card.Color == color)
            {
                return true;
            }
        }

        return false;
    }

    // 根据牌的花色分组
    public static Dictionary<enCardColor, List<CardVo>> GetCardColorDict(List<CardVo> cardList)
    {
        Dictionary<enCardColor, List<CardVo>> result = new Dictionary<enCardColor, List<CardVo>>();
        foreach (var card in cardList)
        {
            if (result.ContainsKey(card.Color))
            {
                result[card.Color].Add(card);
            }
            else
            {
                List<CardVo> list = new List<CardVo>();
                list.Add(card);
                result.Add(card.Color, list);
            }
        }

        return result;

    }

    /// <summary>
    /// Builds the deck in number-major order: each regular number in all four suits, then the
    /// jokers.
    /// </summary>
    public static List<CardVo> GetNewAllCards()
    {
        List<CardVo> allCards = new List<CardVo>();
        enCardNum[] arr1 = NumArray;
        enCardColor[] arr2 = ColorArray;

        for (int i = 0; i < arr1.Length; i++)
        {
            enCardNum num = arr1[i];
            //处理小王和大王的花色逻辑
            if (num == enCardNum.enRedJoker || num == enCardNum.enBlackJoker)
            {
                CardVo cardVo = new CardVo(num, enCardColor.None);
                if (CardRule.IsUnnecessaryCard(cardVo))
                {
                    continue;
                }
                allCards.Add(cardVo);
                //处理其他数字
            }
            else
            {
                for (int j = 0; j < arr2.Length; j++)
                {
                    CardVo cardVo = new CardVo(num, arr2[j]);
                    if (CardRule.IsUnnecessaryCard(cardVo))
                    {
                        continue;
                    }
                    allCards.Add(cardVo);
                }
            }
        }

        return allCards;
    }
}

/// <summary>
/// Holds one shuffled deck. It is built and shuffled in the constructor and then consumed from the
/// front by ToDeal.
/// </summary>
public class CardsShuffleMgr
{
    private List<CardVo> m_cards = new List<CardVo>();

    public CardsShuffleMgr()
    {
        // 先排序好牌顺序
        InitCardVo();
        // 洗牌
        ToShuffle();
    }

    /// <summary>
    /// 这个方法是用来发牌的。在牌堆中取出指定张数的牌出来。
    /// </summary>
    /// <param name="cardNum"></param>
    /// <returns></returns>
    public List<CardVo> ToDeal(int cardNum)
    {
        if (cardNum > m_cards.Count)
        {
            cardNum = m_cards.Count;
        }
        List<CardVo> rangeList = m_cards.GetRange(0, cardNum);
        m_cards.RemoveRange(0, cardNum);
        return rangeList;
    }

    /// <summary>
    /// 取到卡牌排好顺序的list
    /// </summary>
    private void InitCardVo()
    {
        m_cards = CardUtil.GetNewAllCards();
    }

    /// <summary>
    /// 对卡牌进行随机排序
    /// </summary>
    private void ToShuffle()
    {
        RandomSort();
    }

    /// <summary>
    /// 做洗牌的基础方法。
    /// </summary>
    private void RandomSort()
    {
        int length = m_cards.Count;
        for (int i = 0; i < length; i++)
        {
            int randomIndex = Random.Range(i, length);
            if (randomIndex == i)
            {
                continue;
            }
            CardVo temp = m_cards[i];
            m_cards[i] = m_cards[randomIndex];
            m_cards[randomIndex] = temp;
        }
    }
}

/// <summary>
/// One entry in the play history: who played, what was played, and the UTC time from TimeUtil.
/// </summary>
public class PlayerCardsLog
{
    public PlayerCardsLog()
    {
    }

    public Player Player { set; get; }
    public CardListVo Cards { set; get; }
    public int TimeLine { set; get; }
}

public class CardsStatisticsMgr
{
    /// <summary>
    /// Cards not yet played, grouped by number. A number's entry is deleted once its last card is
    /// played.
    /// </summary>
    private Dictionary<enCardNum, List<CardVo>> m_handCards = new Dictionary<enCardNum, List<CardVo>>();
    private List<PlayerCardsLog> m_playerLog = new List<PlayerCardsLog>();
    
    public CardsStatisticsMgr()
    {
    }

    /// <summary>
    /// Rebuilds the unplayed pool from a fresh deck and clears the log. Sorting each group calls
    /// the rule, so a rule must be installed first.
    /// </summary>
    public void Reset()
    {
        m_playerLog.Clear();

        List<CardVo> allcards = CardUtil.GetNewAllCards();
        m_handCards = CardUtil.GetCardNumDict(allcards);
        foreach (var item in m_handCards)
        {
            item.Value.Sort(CardRule.SortInvertedOrder);
        }
    }

    /// <summary>
    /// A null card list, such as a pass, removes nothing but is still logged and broadcast.
    /// </summary>
    public void addPlayCards(Player player, CardListVo cards)
    {
        if (cards != null)
        {
            List<CardVo> list = cards.GetCards();
            foreach (var item in list)
            {
                RemoveCard(m_handCards, item);
            }
        }     

        AddLog(player, cards);
    }

    private void AddLog(Player player, CardListVo cards)
    {
        // Each log entry is also sent to the view as a "view_func_play_cards" notification.
        PlayerCardsLog log = new PlayerCardsLog
        {
            Player = player,
            Cards = cards,
            TimeLine = TimeUtil.GetUtcTime()
        };
        m_playerLog.Add(log);
        AppFacade.Instance.SendNotification("view_func_play_cards", log);
    }

    /// <summary>
    /// A number that is missing from the dictionary is logged and ignored. When a group becomes
    /// empty its key is removed, so the dictionary only ever lists numbers that still have cards.
    /// </summary>
    private static void RemoveCard(Dictionary<enCardNum, List<CardVo>> handCards, CardVo card)
    {
        if (!handCards.ContainsKey(card.Num))
        {
            Debug.LogFormat("CardsStatisticsMgr error, {0}", card.ToString());
            return;
        }

        List<CardVo> cards = handCards[card.Num];
        CardUtil.RemoveCard(cards, card);
        if (cards.Count == 0)
        {
            handCards.Remove(card.Num);
        }
    }

    /// <summary>
    /// Copies every group list first, so taking out the caller's own cards does not touch the
    /// shared pool. What remains are the cards held by the other players.
    /// </summary>
    public Dictionary<enCardNum, List<CardVo>> GetLeftCards(List<CardVo> myCards)
    {
        Dictionary<enCardNum, List<CardVo>> leftCards = new Dictionary<enCardNum, List<CardVo>>();
        foreach (var item in m_handCards)
        {
            List<CardVo> list = new List<CardVo>(item.Value);
            leftCards.Add(item.Key, list);
        }
        foreach (var item in myCards)
        {
            RemoveCard(leftCards, item);
        }
        return leftCards;
    }

    /// <summary>
    /// Returns the live list, so later plays appear in it and callers can change it.
    /// </summary>
    public List<PlayerCardsLog> GetLog()
    {
        return m_playerLog;
    }
}
