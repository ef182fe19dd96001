/*
 * Contract for card-play AI that, given a hand and the last player's play, tests for, lists or
 * picks playable card sets.
 */
using System.Collections.Generic;

public interface IAIUtil
{
    bool HasCardsSuit(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards);
    List<CardListVo> GetAllCardSuit(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards);
    CardListVo GetBestCardSuit(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards, bool bStrategicGiveUp);
}
