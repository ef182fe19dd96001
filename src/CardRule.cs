/*
 * Card comparison and play-validation contracts for the card table: point and suit enums, a
 * three-way comparison result, and validators for first, new and following hands.
 */
using System.Collections.Generic;

/// <summary>
/// 卡牌比较规则
/// Base Card Rule
/// </summary>
public enum enCardCompare
{
    /// <summary>
    /// enLess is -1 and the next two follow implicitly as 0 and 1, matching the sign of a
    /// comparison.
    /// </summary>
    enLess = -1,
    enEqual,
    enGreater
}

/// <summary>
/// 卡牌点数比较规则
/// Base Point Rule
/// </summary>
public enum enCardNum
{
    enA = 1,
    en2,
    en3,
    en4,
    en5,
    en6,
    en7,
    en8,
    en9,
    en10,
    enJ,
    enQ,
    enK,
    /// <summary>
    /// The explicit 14 equals the implicit successor of enK (13), so enRedJoker is 15.
    /// </summary>
    enBlackJoker = 14,
    enRedJoker,
}

/// <summary>
/// 卡牌颜色比较规则
/// </summary>
public enum enCardColor
{
    None = 0,
    Clubs,
    Diamonds,
    Hearts,
    Spades,
}

public enum enPlayOperationType
{
    Pass,
    Play,
}

public interface ICardRule
{
    enCardCompare CompareCardNum(enCardNum lhm, enCardNum rhm);

    enCardCompare CompareCardColor(enCardColor lhm, enCardColor rhm);

    enCardCompare CompareCard(CardVo lhm, CardVo rhm);

    enCardCompare CompareCard(CardListVo lhm, CardListVo rhm);

    bool IsUnnecessaryCard(CardVo card);

    CardRuleResult FirstHandValid(List<CardVo> selectCards);
    CardRuleResult NewHandValid(List<CardVo> selectCards, CardListVo lastCards);
    CardRuleResult FollowHandValid(List<CardVo> selectCards, CardListVo lastCards);
}
