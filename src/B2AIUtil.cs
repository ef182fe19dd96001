/*
 * Picks plays for a climbing card game whose combination types are single, pair, gourd (three plus
 * a pair), straight, four-with-single and straight flush. It enumerates the legal plays in a hand,
 * either all of them, those beating the last play, or those holding B2RuleUtil.FirstCard on the
 * opening lead. GetSuitProject splits a hand into every possible partition into such suits, and
 * GetScore sums a partition into a score where lower is better. The AI entry points choose a play
 * by comparing the scores of the cards left behind, and CardType rates whether a play can still be
 * beaten. All state is static: the table manager supplies seat hand counts and tracked cards, and
 * the straight lookup tables are filled once. Constructing an instance sets both, so it must
 * happen before any static method is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class B2AIUtil:IAIUtil {
	/// <summary>
	/// Only its rank is read, in GetScore, to single out combinations whose compare card is a 2.
	/// </summary>
	public static CardVo MaxCard = new CardVo (enCardNum.en2, enCardColor.Spades);
	public static CardVo MinCard = new CardVo (enCardNum.en3, enCardColor.Clubs);

	/// <summary>
	/// Fills the shared straight tables first, then overwrites the static table manager. Because
	/// every method reads both, the manager seen by all callers is the one passed to the most
	/// recent constructor.
	/// </summary>
	public B2AIUtil(TableMgr mgr) {
		InitStragiht();
		m_tableMgr = mgr;
	}

	private static TableMgr m_tableMgr = null;
	/// <summary>
	/// Guards InitStragiht so the tables are built only on the first construction.
	/// </summary>
	private static bool m_Inited = false;

	/// <summary>
	/// Maps the compare rank of each of the ten fixed straights to its five ranks, e.g. en7 to 3,
	/// 4, 5, 6, 7. FindStraight works on a per-call copy, so this table is never edited after
	/// initialisation.
	/// </summary>
	private static Dictionary<enCardNum, List<enCardNum>> m_straight = new Dictionary<enCardNum, List<enCardNum>>();
	/// <summary>
	/// Inverse index from each rank to the keys of every straight containing it, e.g. en5 to en2,
	/// en9, en8, en7 and en5. FindStraight uses it to drop, in one step, every straight that needs
	/// a rank the hand lacks.
	/// </summary>
	private static Dictionary<enCardNum, List<enCardNum>> m_card2straight = new Dictionary<enCardNum, List<enCardNum>>();

	/// <summary>
	/// Answers whether the hand holds any legal play. A lead (nobody has played yet, or the last
	/// play was mine) always can. Otherwise the same combination type is tried first, then bombs.
	/// </summary>
	public bool HasCardsSuit(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards) {

		if (lastPlayer == null) {
			return true;
		}
		if (me == lastPlayer) {
			return true;
		}

		// A play that does not parse as a combination yields false.
		B2CardSuit cardSuit = B2RuleUtil.GetCardSuit (playCards);
		if (cardSuit == null) {
			return false;
		}

		// Sorts the caller's list in place; GetOneCardSuit_Single depends on this order.
		myCards.Sort (CardRule.SortOrder);

		CardListVo findCards = null;
		// Fours and straight flushes find nothing here, so they always fall through to the bomb
		// rules below.
		switch (cardSuit.Rule) {
		case enB2Rule.Single:
			findCards = GetOneCardSuit_Single (myCards, cardSuit.CompareCard);
			break;
		case enB2Rule.Pair:
			findCards = GetOneCardSuit_Pair (myCards, cardSuit.CompareCard);
			break;
		case enB2Rule.Gourd:
			findCards = GetOneCardSuit_Gourd (myCards, cardSuit.CompareCard);
			break;
		case enB2Rule.Straight:
			findCards = GetOneCardSuit_Straight (myCards, cardSuit.CompareCard);
			break;
		case enB2Rule.FourWithSingle:
			findCards = null;
			break;
		case enB2Rule.StraightFlush:
			findCards = null;
			break;
		}

		if (findCards != null) {
			return true;
		}

		// Bomb ranking: a straight flush is beaten only by a higher straight flush. A
		// four-with-single is beaten by a higher four or by any straight flush. Every other type
		// is beaten by any four-with-single or any straight flush.
		if (cardSuit.Rule == enB2Rule.StraightFlush) {
			findCards = GetOneCardSuit_StraightFlush (myCards, cardSuit.CompareCard);
		}else if (cardSuit.Rule == enB2Rule.FourWithSingle) {
			findCards = GetOneCardSuit_FourWithSingle(myCards, cardSuit.CompareCard);
			if (findCards == null) {
				findCards = GetOneCardSuit_StraightFlush (myCards, null);
			}
		} else {
			findCards = GetOneCardSuit_FourWithSingle(myCards, null);
			if (findCards == null) {
				findCards = GetOneCardSuit_StraightFlush (myCards, null);
			}
		}

		return findCards != null;
	}

	/// <summary>
	/// Dispatches on who played last. No last player means the opening lead, which must contain
	/// FirstCard. Myself means a free lead. Anyone else means following their play, where a null
	/// result means pass.
	/// </summary>
	public CardListVo GetBestCardSuit(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards, bool bStrategicGiveUp) {
		if (lastPlayer == null) {
			return GetBestCardSuit_FirstHand (me.Site, myCards);
		}
		if (me == lastPlayer) {
			return GetBestCardSuit_NewHand (me.Site, myCards);
		}

		return GetBestCardSuit_FollowHand (me, myCards, lastPlayer, playCards, bStrategicGiveUp);
	}

	/// <summary>
	/// Ranks every legal follow for hints. Each candidate is scored by the best partition of the
	/// cards left after playing it, and the list is returned lowest score first.
	/// </summary>
	public static List<CardListVo> GetAllTipsCardSuit_FollowHand(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards, bool bStrategicGiveUp) {
		// Cards held by the statistics manager for my hand, grouped by rank. CardType uses them to
		// judge whether a play could still be answered.
		Dictionary<enCardNum, List<CardVo>> leftCards = m_tableMgr.GetCardsStatisticsMgr ().GetLeftCards (myCards);

		// The last player's card count drives the hand-size thresholds inside GetScore.
		int lastPlayerHandCount = m_tableMgr.GetPlayer (lastPlayer.Site).GetHandCardCount ();
		List<CardListVo> cardList = AIUtil.GetAllCardSuit (me, myCards, lastPlayer, playCards);
		if (cardList.Count == 0) {
			return new List<CardListVo> ();
		}

		int nextHandCount = m_tableMgr.GetNextPlayer (me.Site).GetHandCardCount ();

		// When the next player holds one card, singles are thinned. Only the single with the
		// highest compare card survives, and it is appended after all non-singles.
		if (nextHandCount == 1) {
			List<CardListVo> needRemoveVessel = new List<CardListVo> ();
			CardListVo maxToNext = null;
			CardVo maxCardToNext = null;

			foreach (CardListVo vo in cardList) {
				B2CardSuit cardSuit = B2RuleUtil.GetCardSuit (vo);
				if (cardSuit.Rule == enB2Rule.Single) {//说明是对方下手出玩牌后只剩一张时的情形
					if (maxCardToNext == null || cardSuit.CompareCard.Compare (maxCardToNext) == enCardCompare.enGreater) {
						maxCardToNext = cardSuit.CompareCard;
						maxToNext = vo;
					}
				} else {
					needRemoveVessel.Add (vo);
				}
			}

			if (maxToNext != null) {
				needRemoveVessel.Add (maxToNext);
			}

			cardList = needRemoveVessel;

			// Score is the best partition score of the remaining hand. A top or bomb play is
			// forced to -1000, which sorts it first, when that partition has fewer than two normal
			// suits. E.g. playing my last card as a top single leaves an empty partition with zero
			// normal suits, so it ranks first.
			Dictionary<CardListVo, int> scoreDict = new Dictionary<CardListVo, int>();
			foreach (CardListVo v in cardList) {
				List<CardVo> myLeftCards = new List<CardVo> (myCards);
				CardUtil.RemoveCards (myLeftCards, v);

				AIBestSuit best = GetMinScore (myLeftCards, lastPlayerHandCount);
				scoreDict.Add (v, best.Score);

				if (CardType (me.Site, leftCards, v) != enB2CardType.enNormal) {//如果出牌是弱势牌就不出。但要防止一直放水，导致后面牌少救不了。。增加可控牌数判断
					List<CardListVo> nextMaxSuit = best.Project.CardSuitList;

					int maxCardSuitCount = 0;
					foreach (CardListVo m in nextMaxSuit) {
						// Counting stops at two, the only threshold tested.
						if (maxCardSuitCount >= 2) {
							break;
						}
						if (CardType (me.Site, leftCards, m) == enB2CardType.enNormal) {
							maxCardSuitCount++;
						}
					}
					if (maxCardSuitCount < 2) {
						scoreDict [v] = -1000;
					}
				}
			}

			// Ascending, so better remaining hands come first. List.Sort is unstable, so equal
			// scores have no fixed order.
			cardList.Sort (delegate(CardListVo lhm, CardListVo rhm) {
				return scoreDict [lhm] - scoreDict [rhm];
			});

			return cardList;
		} else {
			// Same scoring and -1000 rule as above, applied to every candidate without thinning
			// singles.
			Dictionary<CardListVo, int> scoreDict = new Dictionary<CardListVo, int>();
			foreach (CardListVo v in cardList) {
				List<CardVo> myLeftCards = new List<CardVo> (myCards);
				CardUtil.RemoveCards (myLeftCards, v);

				AIBestSuit best = GetMinScore (myLeftCards, lastPlayerHandCount);
				scoreDict.Add (v, best.Score);

				if (CardType (me.Site, leftCards, v) != enB2CardType.enNormal) {//如果出牌是弱势牌就不出。但要防止一直放水，导致后面牌少救不了。。增加可控牌数判断
					List<CardListVo> nextMaxSuit = best.Project.CardSuitList;

					int maxCardSuitCount = 0;
					foreach (CardListVo m in nextMaxSuit) {
						if (maxCardSuitCount >= 2) {
							break;
						}
						if (CardType (me.Site, leftCards, m) == enB2CardType.enNormal) {
							maxCardSuitCount++;
						}
					}
					if (maxCardSuitCount < 2) {
						scoreDict [v] = -1000;
					}
				}
			}

			cardList.Sort (delegate(CardListVo lhm, CardListVo rhm) {
				return scoreDict [lhm] - scoreDict [rhm];
			});

			return cardList;
		}
	}

	/// <summary>
	/// Picks one follow play. The first top or bomb candidate whose play leaves fewer than two
	/// normal suits returns at once; otherwise the candidate leaving the lowest-scoring partition
	/// wins. Returns null when there is no legal follow, or when strategic give-up finds no play
	/// that improves on keeping the hand.
	/// </summary>
	public static CardListVo GetBestCardSuit_FollowHand(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards, bool bStrategicGiveUp) {
		Dictionary<enCardNum, List<CardVo>> leftCards = m_tableMgr.GetCardsStatisticsMgr ().GetLeftCards (myCards);

		int lastPlayerHandCount = m_tableMgr.GetPlayer (lastPlayer.Site).GetHandCardCount ();

		CardListVo bestCardSuit = null;

		List<CardListVo> cardList = AIUtil.GetAllCardSuit (me, myCards, lastPlayer, playCards);
		if (cardList.Count == 0) {
			return null;
		}

		int nextHandCount = m_tableMgr.GetNextPlayer (me.Site).GetHandCardCount ();
		// Same single-thinning as in GetAllTipsCardSuit_FollowHand: all non-singles plus only the
		// highest single.
		if (nextHandCount == 1) {//if(下家为1.)
			List<CardListVo> needRemoveVessel = new List<CardListVo> ();
			CardListVo maxToNext = null;
			CardVo maxCardToNext = null;

			foreach (CardListVo vo in cardList) {
				B2CardSuit cardSuit = B2RuleUtil.GetCardSuit (vo);
				if (cardSuit.Rule == enB2Rule.Single) {//说明是对方下手出玩牌后只剩一张时的情形
					if (maxCardToNext == null || cardSuit.CompareCard.Compare (maxCardToNext) == enCardCompare.enGreater) {
						maxCardToNext = cardSuit.CompareCard;
						maxToNext = vo;
					}
				} else {
					needRemoveVessel.Add (vo);
				}
			}

			if (maxToNext != null) {
				needRemoveVessel.Add (maxToNext);
			}

			cardList = needRemoveVessel;

			CardsSuitProject bestSuitProject = null;
			int score = 99999999;
			foreach (CardListVo v in cardList) {
				List<CardVo> myLeftCards = new List<CardVo> (myCards);
				CardUtil.RemoveCards (myLeftCards, v);

				AIBestSuit best = GetMinScore (myLeftCards, lastPlayerHandCount);

				if (CardType (me.Site, leftCards, v) != enB2CardType.enNormal) {//如果出牌是弱势牌就不出。但要防止一直放水，导致后面牌少救不了。。增加可控牌数判断
					List<CardListVo> nextMaxSuit = best.Project.CardSuitList;

					int maxCardSuitCount = 0;
					foreach (CardListVo m in nextMaxSuit) {
						if (maxCardSuitCount >= 2) {
							break;
						}
						if (CardType (me.Site, leftCards, m) == enB2CardType.enNormal) {
							maxCardSuitCount++;
						}
					}
					if (maxCardSuitCount < 2) {
						// Early return, so the order of candidates from AIUtil.GetAllCardSuit
						// decides which strong play is taken.
						return v;
					}
				}

				// Strict comparison keeps the earliest candidate when scores tie.
				if (score > best.Score) {
					score = best.Score;
					bestCardSuit = v;
					bestSuitProject = best.Project;
				}
			}

			return bestCardSuit;
		} else {
			AIBestSuit minInfo = null;
			int minScore = 99999999;
			CardsSuitProject minProject = null;
			// Strategic give-up: while the last player holds more than two cards, the score of
			// passing (whole hand kept) becomes the bar. A play must then leave a strictly
			// lower-scoring hand, or bestCardSuit stays null and the method passes.
			if (bStrategicGiveUp && lastPlayerHandCount > 2) {
				minInfo = GetMinScore (myCards, lastPlayerHandCount);
				minScore = minInfo.Score;
				minProject = minInfo.Project;
			}

			foreach (CardListVo v in cardList) {
				List<CardVo> myLeftCards = new List<CardVo> (myCards);
				CardUtil.RemoveCards (myLeftCards, v);

				AIBestSuit best = GetMinScore (myLeftCards, lastPlayerHandCount);
				if (CardType (me.Site, leftCards, v) != enB2CardType.enNormal) {//如果出牌是弱势牌就不出。但要防止一直放水，导致后面牌少。。增加可控牌数判断
					List<CardListVo> nextMaxSuit = best.Project.CardSuitList;

					int maxCardSuitCount = 0;
					foreach (CardListVo m in nextMaxSuit) {
						if (maxCardSuitCount >= 2) {
							break;
						}
						if (CardType (me.Site, leftCards, m) == enB2CardType.enNormal) {
							maxCardSuitCount++;
						}
					}
					if (maxCardSuitCount < 2) {
						return v;
					}
				}

				if (minScore > best.Score) {
					minScore = best.Score;
					bestCardSuit = v;
					minProject = best.Project;
				}
			}

			return bestCardSuit;
		}
	}

	/// <summary>
	/// Opening lead. It scores the whole hand against the next player's card count, takes the
	/// lowest-scoring partition, and returns the suit in it that holds FirstCard, matched by rank
	/// and colour. It returns null when that partition has no such suit.
	/// </summary>
	private static CardListVo GetBestCardSuit_FirstHand(enTableSite me, List<CardVo> myCards) {
		int nextHandCount = m_tableMgr.GetNextPlayer (me).GetHandCardCount ();

		CardVo firstCard = B2RuleUtil.FirstCard;
		AIBestSuit suit = GetMinScore (myCards, nextHandCount);

		List<CardListVo> suitList = suit.Project.CardSuitList;
		foreach (CardListVo suitV in suitList) {
			List<CardVo> tmpCards = suitV.GetCards ();
			foreach (CardVo cardV in tmpCards) {
				if (cardV.Num == firstCard.Num && cardV.Color == firstCard.Color) {
					return suitV;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Orders free-lead hints. If some partition has fewer than two normal suits, its suits come
	/// back ordered top, bomb, normal. Otherwise the lowest-scoring partition's suits come back
	/// ordered normal, top, bomb. When the next player holds one card, singles are moved to the
	/// end, largest first.
	/// </summary>
	private static List<CardListVo> GetAllTipsCardSuitByScore_NewHand(enTableSite mySite, List<CardVo> myCards) {
		if (myCards.Count == 0) {
			return new List<CardListVo>();
		}

		Dictionary<enCardNum, List<CardVo>> cardVess = m_tableMgr.GetCardsStatisticsMgr ().GetLeftCards (myCards);

		AllCardsSuitProject allProject = GetSuitProject (myCards, new HashSet<enB2Rule> ());
		// Only the first qualifying partition in enumeration order is used; the loop returns from
		// inside.
		foreach (CardsSuitProject project in allProject.m_project) {
			int count = 0;
			List<CardListVo> projectVo = project.CardSuitList;
			foreach (CardListVo vo in projectVo) {
				if (count >= 2) {
					break;
				}
				if (CardType (mySite, cardVess, vo) == enB2CardType.enNormal) {
					count++;
				}
			}
			if (count < 2) {
				// Comparator ranks enTop before enBomb before enNormal. Equal types fall back to
				// CardRule.SortOrder of their compare cards. The list is sorted in place inside
				// the partition object.
				projectVo.Sort(delegate(CardListVo lhm, CardListVo rhm) {
					enB2CardType l = CardType(mySite, cardVess, lhm);
					enB2CardType r = CardType(mySite, cardVess, rhm);

					if (l == r) {
						B2CardSuit lhs = B2RuleUtil.GetCardSuit(lhm);
						B2CardSuit rhs = B2RuleUtil.GetCardSuit(rhm);

						return CardRule.SortOrder(lhs.CompareCard, rhs.CompareCard);
					} else {
						if (l == enB2CardType.enTop) {
							return -1;
						} else if (l == enB2CardType.enNormal) {
							return 1;
						} else {//enBomb
							if (r == enB2CardType.enTop) {
								return 1;
							} else {
								return -1;
							}
						}
					}
				});
				return projectVo;
			}
		}


		// Scored as if the opponent held 13 cards. This keeps GetScore on its large-hand branches
		// (single 2 above 7 cards, pair above 5, straight above 3, bombs at 6 or more).
		int handCardCount = 13;
		AIBestSuit best = GetMinScore (myCards, handCardCount);
		List<CardListVo> bestVo = best.Project.CardSuitList;

		// A one-suit partition means the whole hand goes in one play.
		if (bestVo.Count == 1) {
			return bestVo;
		} else {
			int nextHandCount = m_tableMgr.GetNextPlayer (mySite).GetHandCardCount ();
			// Next player on one card: non-singles are sorted first and singles follow.
			if (nextHandCount == 1) {
				//说明此刻不应该出单张，如果bestVo中有单张，则最后出来
				List<CardListVo> notSingleVo = new List<CardListVo> ();
				List<CardListVo> singleVo = new List<CardListVo> ();
				foreach (CardListVo vo in bestVo) {
					B2CardSuit cardSuit = B2RuleUtil.GetCardSuit (vo);
					if (cardSuit.Rule == enB2Rule.Single) {
						singleVo.Add(vo);
					} else {
						notSingleVo.Add (vo);
					}
				}

				if (notSingleVo.Count > 0) {
					// Here normal comes first, then top, then bomb, with ties broken by SortOrder
					// of the compare cards.
					notSingleVo.Sort (delegate(CardListVo lhm, CardListVo rhm) {
						enB2CardType l = CardType(mySite, cardVess, lhm);
						enB2CardType r = CardType(mySite, cardVess, rhm);

						if (l == r) {
							B2CardSuit lhs = B2RuleUtil.GetCardSuit(lhm);
							B2CardSuit rhs = B2RuleUtil.GetCardSuit(rhm);

							return CardRule.SortOrder(lhs.CompareCard, rhs.CompareCard);
						} else {
							if (l == enB2CardType.enNormal) {
								return -1;
							} else if (l == enB2CardType.enBomb) {
								return 1;
							} else {
								if (r == enB2CardType.enNormal) {
									return 1;
								} else {
									return -1;
								}
							}
						}
					});
				}

				//单牌倒序排序，单牌出最大的
				singleVo.Sort(delegate(CardListVo lhm, CardListVo rhm) {
					B2CardSuit lhs = B2RuleUtil.GetCardSuit(lhm);
					B2CardSuit rhs = B2RuleUtil.GetCardSuit(rhm);

					return CardRule.SortInvertedOrder(lhs.CompareCard, rhs.CompareCard);
				});
				foreach (CardListVo vo in singleVo) {
					notSingleVo.Add (vo);
				}

				return notSingleVo;
			} else {
				// Same normal, top, bomb ordering, applied to the whole partition.
				bestVo.Sort (delegate(CardListVo lhm, CardListVo rhm) {
					enB2CardType l = CardType(mySite, cardVess, lhm);
					enB2CardType r = CardType(mySite, cardVess, rhm);

					if (l == r) {
						B2CardSuit lhs = B2RuleUtil.GetCardSuit(lhm);
						B2CardSuit rhs = B2RuleUtil.GetCardSuit(rhm);

						return CardRule.SortOrder(lhs.CompareCard, rhs.CompareCard);
					} else {
						if (l == enB2CardType.enNormal) {
							return -1;
						} else if (l == enB2CardType.enBomb) {
							return 1;
						} else {
							if (r == enB2CardType.enNormal) {
								return 1;
							} else {
								return -1;
							}
						}
					}
				});

				return bestVo;
			}
		}
	}
	/// <summary>
	/// Same selection as GetAllTipsCardSuitByScore_NewHand but returns only the head of the ordered
	/// list.
	/// </summary>
	private static CardListVo GetBestCardSuit_NewHand(enTableSite mySite, List<CardVo> myCards) {
		if (myCards.Count == 0) {
			return null;
		}

		Dictionary<enCardNum, List<CardVo>> cardVess = m_tableMgr.GetCardsStatisticsMgr ().GetLeftCards (myCards);

		AllCardsSuitProject allProject = GetSuitProject (myCards, new HashSet<enB2Rule>());
		foreach (CardsSuitProject project in allProject.m_project) {
			int count = 0;
			List<CardListVo> projectVo = project.CardSuitList;
			foreach (CardListVo vo in projectVo) {
				if (count >= 2) {
					break;
				}
				if (CardType (mySite, cardVess, vo) == enB2CardType.enNormal) {
					count++;
				}
			}
			if (count < 2) {
				projectVo.Sort(delegate(CardListVo lhm, CardListVo rhm) {
					enB2CardType l = CardType(mySite, cardVess, lhm);
					enB2CardType r = CardType(mySite, cardVess, rhm);

					if (l == r) {
						B2CardSuit lhs = B2RuleUtil.GetCardSuit(lhm);
						B2CardSuit rhs = B2RuleUtil.GetCardSuit(rhm);

						return CardRule.SortOrder(lhs.CompareCard, rhs.CompareCard);
					} else {
						if (l == enB2CardType.enTop) {
							return -1;
						} else if (l == enB2CardType.enNormal) {
							return 1;
						} else {//enBomb
							if (r == enB2CardType.enTop) {
								return 1;
							} else {
								return -1;
							}
						}
					}
				});
				// The head is a top suit if any exists, else a bomb, else the lowest normal suit
				// by SortOrder.
				return projectVo [0];
			}
		}


		int handCardCount = 13;
		AIBestSuit best = GetMinScore (myCards, handCardCount);
		List<CardListVo> bestVo = best.Project.CardSuitList;

		if (bestVo.Count == 1) {
			// A one-suit partition is played whole.
			return bestVo [0];
		} else {
			int nextHandCount = m_tableMgr.GetNextPlayer (mySite).GetHandCardCount ();
			// With the next player on one card, a non-single is preferred; the largest single is
			// used only when the partition is all singles.
			if (nextHandCount == 1) {
				//说明此刻不应该出单张，如果bestVo中有单张，则最后出来
				List<CardListVo> notSingleVo = new List<CardListVo> ();
				List<CardListVo> singleVo = new List<CardListVo> ();
				foreach (CardListVo vo in bestVo) {
					B2CardSuit cardSuit = B2RuleUtil.GetCardSuit (vo);
					if (cardSuit.Rule == enB2Rule.Single) {
						singleVo.Add(vo);
					} else {
						notSingleVo.Add (vo);
					}
				}

				if (notSingleVo.Count > 0) {
					notSingleVo.Sort (delegate(CardListVo lhm, CardListVo rhm) {
						enB2CardType l = CardType(mySite, cardVess, lhm);
						enB2CardType r = CardType(mySite, cardVess, rhm);

						if (l == r) {
							B2CardSuit lhs = B2RuleUtil.GetCardSuit(lhm);
							B2CardSuit rhs = B2RuleUtil.GetCardSuit(rhm);

							return CardRule.SortOrder(lhs.CompareCard, rhs.CompareCard);
						} else {
							if (l == enB2CardType.enNormal) {
								return -1;
							} else if (l == enB2CardType.enBomb) {
								return 1;
							} else {
								if (r == enB2CardType.enNormal) {
									return 1;
								} else {
									return -1;
								}
							}
						}
					});

					return notSingleVo [0];
				} else {
					//单牌倒序排序，单牌出最大的
					singleVo.Sort(delegate(CardListVo lhm, CardListVo rhm) {
						B2CardSuit lhs = B2RuleUtil.GetCardSuit(lhm);
						B2CardSuit rhs = B2RuleUtil.GetCardSuit(rhm);

						return CardRule.SortInvertedOrder(lhs.CompareCard, rhs.CompareCard);
					});
					return singleVo [0];
				}
			} else {
				bestVo.Sort (delegate(CardListVo lhm, CardListVo rhm) {
					enB2CardType l = CardType(mySite, cardVess, lhm);
					enB2CardType r = CardType(mySite, cardVess, rhm);

					if (l == r) {
						B2CardSuit lhs = B2RuleUtil.GetCardSuit(lhm);
						B2CardSuit rhs = B2RuleUtil.GetCardSuit(rhm);

						return CardRule.SortOrder(lhs.CompareCard, rhs.CompareCard);
					} else {
						if (l == enB2CardType.enNormal) {
							return -1;
						} else if (l == enB2CardType.enBomb) {
							return 1;
						} else {
							if (r == enB2CardType.enNormal) {
								return 1;
							} else {
								return -1;
							}
						}
					}
				});

				// Head of the normal, top, bomb ordering.
				return bestVo [0];
			}
		}
	}


	/// <summary>
	/// Sorts the caller's list in place, then lists every legal play for the situation without
	/// scoring.
	/// </summary>
	public List<CardListVo> GetAllCardSuit (Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards) {
		myCards.Sort (CardRule.SortOrder);
		if (lastPlayer == null) {
			return GetAllCardSuit_FirstHand (myCards);
		}
		if (me == lastPlayer) {
			return GetAllCardSuit_NewHand (myCards);
		}
		return GetAllCardSuit_FollowHand (myCards, playCards);
	}

	/// <summary>
	/// 获取优先牌
	/// </summary>
	/// <returns>The all tips card suit by score.</returns>
	/// <param name="myCards">My cards.</param>
	/// <param name="lastPlayer">Last player.</param>
	/// <param name="playCards">Play cards.</param>
	public static List<CardListVo> GetAllTipsCardSuitByScore (Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards) {
		// Each branch orders plays by partition score. The follow branch passes false for
		// strategic give-up.
		myCards.Sort (CardRule.SortOrder);
		if (lastPlayer == null) {//开局后的首次出牌
			return GetAllCardSuitByScore_FirstHand (myCards);
		}
		if (me == lastPlayer) {//空闲出牌
			return GetAllTipsCardSuitByScore_NewHand (me.Site, myCards);
		}
		return GetAllTipsCardSuit_FollowHand (me, myCards, lastPlayer, playCards, false);
	}

	public static List<CardListVo> GetAllTipsCardSuitByCard(Player me, List<CardVo> myCards, Player lastPlayer, CardListVo playCards) {
		// Lists legal follows sorted by the numeric order of enB2Rule, then by the compare-card
		// comparison result cast to int. Unlike its siblings, this method does not sort the
		// caller's hand first.
		List<CardListVo> cardVessel = AIUtil.GetAllCardSuit (me, myCards, lastPlayer, playCards);
		cardVessel.Sort (delegate(CardListVo lhm, CardListVo rhm) {
			B2CardSuit lvo = B2RuleUtil.GetCardSuit(lhm);
			B2CardSuit rvo = B2RuleUtil.GetCardSuit(rhm);
			int ruleResult = lvo.Rule - rvo.Rule;
			if (ruleResult == 0) {
				return (int)lvo.CompareCard.Compare(rvo.CompareCard);
			} else {
				return ruleResult;
			}
		});

		return cardVessel;
	}

	public static List<CardListVo> GetAllTipsCardSuit(enB2Rule rule, Player me, List<CardVo> myCards,Player lastPlayer, CardListVo playCards) {
		// Hints restricted to one type. On a follow, a play of the same type must beat the compare
		// card. A straight flush may answer any other type, and a four-with-single may answer
		// anything but a straight flush. Every other mismatch yields null.
		myCards.Sort (CardRule.SortOrder);
		if (lastPlayer == null) {
			List<CardListVo> firstCardSuits = new List<CardListVo>();
			List<CardListVo> allSuits = GetAllCardSuit (myCards, rule, null);
			foreach (CardListVo vo in allSuits) {
				// The opening lead keeps only suits holding FirstCard.
				if (CardUtil.HasCard (vo, B2RuleUtil.FirstCard)) {
					firstCardSuits.Add (vo);
				}
			}
			return firstCardSuits;
		}
		if (me == lastPlayer) {
			// A free lead accepts every suit of the type, since there is nothing to beat.
			return GetAllCardSuit (myCards, rule, null);
		}

		B2CardSuit playSuit = B2RuleUtil.GetCardSuit (playCards);
		if (playSuit == null) {
			return null;
		}

		if (playSuit.Rule == rule) {
			return GetAllCardSuit (myCards, rule, playSuit.CompareCard);
		} else if (rule == enB2Rule.StraightFlush) {
			return GetAllCardSuit (myCards, rule, null);
		} else if (rule == enB2Rule.FourWithSingle) {
			if (playSuit.Rule == enB2Rule.StraightFlush) {
				return null;
			}else{
				return GetAllCardSuit (myCards, rule, null);
			}
		}

		return null;
	}

	/// <summary>
	/// Every combination of each of the six types that contains FirstCard. The break keeps a
	/// combination from being added more than once.
	/// </summary>
	private static List<CardListVo> GetAllCardSuit_FirstHand(List<CardVo> myCards) {
		List<CardListVo> findVessel = new List<CardListVo> ();
		CardVo firstCard = B2RuleUtil.FirstCard;

		enB2Rule[] rules = {enB2Rule.Single, enB2Rule.Pair, enB2Rule.Straight, enB2Rule.Gourd, enB2Rule.FourWithSingle, enB2Rule.StraightFlush};
		for (int i = 0; i < rules.Length; i++) {
			List<CardListVo> cardVess = GetAllCardSuit (myCards, rules [i], null);
			foreach (CardListVo vo in cardVess) {
				List<CardVo> cardVo = vo.GetCards ();

				foreach (CardVo card in cardVo) {
					if (card.Num == firstCard.Num && card.Color == firstCard.Color) {
						findVessel.Add (vo);
						break;
					}
				}
			}
		}

		return findVessel;
	}

	/// <summary>
	/// One suit per partition. Partitions are sorted by total score against 13 cards, and from each
	/// one the first suit holding FirstCard is taken. The list follows partition quality, and equal
	/// card sets may appear again from different partitions.
	/// </summary>
	private static List<CardListVo> GetAllCardSuitByScore_FirstHand(List<CardVo> myCards) {
		List<CardListVo> findVessel = new List<CardListVo> ();
		CardVo firstCard = B2RuleUtil.FirstCard;

		AllCardsSuitProject allProject = GetSuitProject (myCards, new HashSet<enB2Rule> ());

		Dictionary<CardsSuitProject, int> scoreDict = new Dictionary<CardsSuitProject, int> ();
		foreach (CardsSuitProject p in allProject.m_project) {
			int score = GetScore (p, 13);
			scoreDict.Add (p, score);
		}

		allProject.m_project.Sort(delegate(CardsSuitProject lhm, CardsSuitProject rhm) {
			return scoreDict[lhm] - scoreDict[rhm];
		});
		List<CardListVo> needRemoveVessel = new List<CardListVo> ();
		foreach (CardsSuitProject p in allProject.m_project) {
			bool bFind = false;
			foreach (CardListVo suitVo in p.CardSuitList) {
				// bFind ends the scan of this partition after the suit holding FirstCard.
				if (bFind) {
					break;
				}

				List<CardVo> cardVo = suitVo.GetCards ();

				foreach (CardVo card in cardVo) {
					if (card.Num == firstCard.Num && card.Color == firstCard.Color) {
						bFind = true;
						findVessel.Add (suitVo);
					}
				}
			}
		}

		return findVessel;
	}

	public static List<CardListVo> GetAllCardSuit(List<CardVo> myCards, enB2Rule rule, CardVo compareCard) {

		// Public entry by type; it sorts the caller's list first. An unknown rule gives null, not
		// an empty list.
		myCards.Sort (CardRule.SortOrder);

		switch (rule) {
		case enB2Rule.Single:
			return GetAllCardSuit_Single (myCards, compareCard);
		case enB2Rule.Pair:
			return GetAllCardSuit_Pair (myCards, compareCard);
		case enB2Rule.Straight:
			return GetAllCardSuit_Straight (myCards, compareCard);
		case enB2Rule.Gourd:
			return GetAllCardSuit_Gourd (myCards, compareCard);
		case enB2Rule.FourWithSingle:
			return GetAllCardSuit_FourWithSingle (myCards, compareCard);
		case enB2Rule.StraightFlush:
			return GetAllCardSuit_StraightFlush (myCards, compareCard);
		default:
			return null;
		}
	}

	/// <summary>
	/// Merges all six types, unfiltered, into the singles list in the order singles, pairs, gourds,
	/// straights, fours, straight flushes.
	/// </summary>
	private static List<CardListVo> GetAllCardSuit_NewHand(List<CardVo> myCards) {
		List<CardListVo> singles = GetAllCardSuit_Single (myCards, null);
		List<CardListVo> pairs = GetAllCardSuit_Pair (myCards, null);
		List<CardListVo> gourds = GetAllCardSuit_Gourd (myCards, null);
		List<CardListVo> straight = GetAllCardSuit_Straight (myCards, null);
		List<CardListVo> fours = GetAllCardSuit_FourWithSingle (myCards, null);
		List<CardListVo> strFlush = GetAllCardSuit_StraightFlush (myCards, null);

		CardUtil.AddCardListVo (singles, pairs);
		CardUtil.AddCardListVo (singles, gourds);
		CardUtil.AddCardListVo (singles, straight);
		CardUtil.AddCardListVo (singles, fours);
		CardUtil.AddCardListVo (singles, strFlush);

		return singles;
	}
	/// <summary>
	/// Normal types answer with the same type above the compare card. Bombs are then added or
	/// substituted following the ranking described in HasCardsSuit.
	/// </summary>
	private static List<CardListVo> GetAllCardSuit_FollowHand(List<CardVo> myCards, CardListVo lastCards) {
		List<CardListVo> findVessel = new List<CardListVo> ();

		B2CardSuit lastCardSuit = B2RuleUtil.GetCardSuit (lastCards);
		// An unparseable play gives an empty list, which callers treat as no legal follow.
		if (lastCardSuit == null) {
			Debug.Log("對方牌型錯誤");
			return findVessel;
		}

		switch (lastCardSuit.Rule) {
		case enB2Rule.Single:
			findVessel = GetAllCardSuit_Single (myCards, lastCardSuit.CompareCard);
			break;
		case enB2Rule.Pair:
			findVessel = GetAllCardSuit_Pair (myCards, lastCardSuit.CompareCard);
			break;
		case enB2Rule.Gourd:
			findVessel = GetAllCardSuit_Gourd (myCards, lastCardSuit.CompareCard);
			break;
		case enB2Rule.Straight:
			findVessel = GetAllCardSuit_Straight (myCards, lastCardSuit.CompareCard);
			break;
		case enB2Rule.FourWithSingle:
			break;
		case enB2Rule.StraightFlush:
			break;
		}

		// For a straight flush the result is replaced, not extended; no other type can answer it.
		if (lastCardSuit.Rule == enB2Rule.StraightFlush) {
			findVessel = GetAllCardSuit_StraightFlush (myCards, lastCardSuit.CompareCard);
		}else if (lastCardSuit.Rule == enB2Rule.FourWithSingle) {
			findVessel = GetAllCardSuit_FourWithSingle(myCards, lastCardSuit.CompareCard);

			List<CardListVo> strightFlustVess = GetAllCardSuit_StraightFlush (myCards, null);
			CardUtil.AddCardListVo (findVessel, strightFlustVess);

		} else {
			List<CardListVo> fourWithSingle = GetAllCardSuit_FourWithSingle(myCards, null);
			List<CardListVo> strightFlustVess = GetAllCardSuit_StraightFlush (myCards, null);

			CardUtil.AddCardListVo (findVessel, fourWithSingle);
			CardUtil.AddCardListVo (findVessel, strightFlustVess);
		}

		return findVessel;
	} 

	/// <summary>
	/// Returns the first card in SortOrder that strictly beats compareCard, or the first card of
	/// all when compareCard is null.
	/// </summary>
	private static CardListVo GetOneCardSuit_Single(List<CardVo> myCards, CardVo compareCard) {
		if (myCards.Count < 1) {
			return null;
		}

		// Re-sorts the list passed in, which is the caller's own list.
		myCards.Sort (CardRule.SortOrder);

		foreach (CardVo vo in myCards) {
			if (compareCard != null) {
				if (vo.Compare (compareCard) != enCardCompare.enGreater) {
					continue;
				}
			}

			return new CardListVo (new List<CardVo> { vo });
		}

		return null;
	}
	/// <summary>
	/// Prefers a real pair, then splits a three, then splits a four. Within each kind, the group
	/// that sorts first under CardRule.CompareCard is used. A group qualifies when its first card
	/// under SortInvertedOrder beats compareCard.
	/// </summary>
	private static CardListVo GetOneCardSuit_Pair(List<CardVo> myCards, CardVo compareCard) {
		if (myCards.Count < 2) {
			return null;
		}

		Dictionary<enCardNum, List<CardVo>> cardNumDict = CardUtil.GetCardNumDict (myCards);
		List<List<CardVo>> pairNums = new List<List<CardVo>>(); //对子
		List<List<CardVo>> threeNums = new List<List<CardVo>>();//3带1的3张
		List<List<CardVo>> fourNums = new List<List<CardVo>>();//4带1的四张

		foreach (KeyValuePair<enCardNum, List<CardVo>> dictVo in cardNumDict) {
			List<CardVo> cards = dictVo.Value;

			// Inverted order puts at index 0 the card tested against compareCard.
			cards.Sort (CardRule.SortInvertedOrder);

			if (cards.Count <= 1) {
				continue;
			}

			CardVo maxCard = cards [0];
			if (compareCard != null) {
				if (maxCard.Compare (compareCard) != enCardCompare.enGreater) {
					continue;
				}
			}

			if (cards.Count == 4) {
				fourNums.Add (cards);
			} else if (cards.Count == 3) {
				threeNums.Add (cards);
			} else if (cards.Count == 2) {
				pairNums.Add (cards);
			}
		}

		if (pairNums.Count > 0) {
			pairNums.Sort (
				delegate(List<CardVo> lhm, List<CardVo> rhm) {
					CardVo l = lhm [0];
					CardVo r = rhm [0];

					return (int)CardRule.CompareCard (l, r);
				}
			);

			List<CardVo> pairCards = pairNums [0];
			return new CardListVo (pairCards);
		} else if (threeNums.Count > 0) {
			threeNums.Sort (
				delegate(List<CardVo> lhm, List<CardVo> rhm) {
					CardVo l = lhm [0];
					CardVo r = rhm [0];

					return (int)CardRule.CompareCard (l, r);
				}
			);

			List<CardVo> cards = threeNums [0];
			// Splitting a three uses its first two cards in inverted order, leaving the third in
			// hand.
			return new CardListVo (new List<CardVo>{ cards [0], cards [1] });
		} else if (fourNums.Count > 0) {
			fourNums.Sort (
				delegate(List<CardVo> lhm, List<CardVo> rhm) {
					CardVo l = lhm [0];
					CardVo r = rhm [0];

					return (int)CardRule.CompareCard (l, r);
				}
			);

			List<CardVo> cards = fourNums [0];
			return new CardListVo (new List<CardVo>{ cards [0], cards [1] });
		}
		return null;
	} 

	/// <summary>
	/// Same preference scheme as GetOneCardSuit_Pair: exact threes first, then three cards taken
	/// from a four. It only serves GetOneCardSuit_Gourd.
	/// </summary>
	private static CardListVo GetOneCardSuit_Three(List<CardVo> myCards, CardVo compareCard) {
		if (myCards.Count < 3) {
			return null;
		}

		Dictionary<enCardNum, List<CardVo>> cardNumDict = CardUtil.GetCardNumDict (myCards);
		List<List<CardVo>> threeNums = new List<List<CardVo>>();//3带1的3张
		List<List<CardVo>> fourNums = new List<List<CardVo>>();//4带1的四张

		foreach (KeyValuePair<enCardNum, List<CardVo>> dictVo in cardNumDict) {
			List<CardVo> cards = dictVo.Value;

			cards.Sort (CardRule.SortInvertedOrder);

			if (cards.Count <= 2) {
				continue;
			}

			CardVo maxCard = cards [0];
			if (compareCard != null) {
				if (maxCard.Compare (compareCard) != enCardCompare.enGreater) {
					continue;
				}
			}

			if (cards.Count == 4) {
				fourNums.Add (cards);
			} else if (cards.Count == 3) {
				threeNums.Add (cards);
			}
		}

		if (threeNums.Count > 0) {
			threeNums.Sort (
				delegate(List<CardVo> lhm, List<CardVo> rhm) {
					CardVo l = lhm [0];
					CardVo r = rhm [0];

					return (int)CardRule.CompareCard (l, r);
				}
			);

			List<CardVo> cards = threeNums [0];
			return new CardListVo (new List<CardVo>{ cards [0], cards [1], cards[2] });
		} else if (fourNums.Count > 0) {
			fourNums.Sort (
				delegate(List<CardVo> lhm, List<CardVo> rhm) {
					CardVo l = lhm [0];
					CardVo r = rhm [0];

					return (int)CardRule.CompareCard (l, r);
				}
			);

			List<CardVo> cards = fourNums [0];
			return new CardListVo (new List<CardVo>{ cards [0], cards [1], cards[2] });
		}
		return null;
	} 

	/// <summary>
	/// Builds its own rank groups and takes a qualifying four, the one first after sorting with
	/// CompareCard. The kicker is the first remaining card in SortOrder.
	/// </summary>
	private static CardListVo GetOneCardSuit_FourWithSingle(List<CardVo> myCards, CardVo compareCard) {
		if (myCards.Count < 5) {
			return null;
		}

		Dictionary<enCardNum, List<CardVo>> cardNumDict = new Dictionary<enCardNum, List<CardVo>> ();
		foreach (CardVo vo in myCards) {
			if (cardNumDict.ContainsKey (vo.Num)) {
				cardNumDict [vo.Num].Add (vo);
			} else {
				List<CardVo> cardVess = new List<CardVo> ();
				cardVess.Add (vo);
				cardNumDict.Add (vo.Num, cardVess);
			}
		}
		List<List<CardVo>> fourCards = new List<List<CardVo>> ();

		foreach (KeyValuePair<enCardNum, List<CardVo>> vo in cardNumDict) {
			List<CardVo> cards = vo.Value;

			cards.Sort (CardRule.SortInvertedOrder);


			if (cards.Count < 4) {
				continue;
			}

			CardVo maxCard = cards [0];
			if (compareCard != null) {
				if (maxCard.Compare (compareCard) != enCardCompare.enGreater) {
					continue;
				}
			}

			fourCards.Add (cards);
		}

		if (fourCards.Count > 0) {
			fourCards.Sort (
				delegate(List<CardVo> lhm, List<CardVo> rhm) {
					CardVo l = lhm [0];
					CardVo r = rhm [0];

					return (int)CardRule.CompareCard (l, r);
				}
			);

			List<CardVo> findCard = fourCards [0];

			List<CardVo> cards = new List<CardVo> ();
			// With five or more cards in hand, removing the four from this copy always leaves at
			// least one kicker candidate.
			List<CardVo> lastThreeCard = new List<CardVo> (myCards);

			for (int i = 0; i < 4; i++) {
				CardVo tmp = findCard [i];
				cards.Add (tmp);

				lastThreeCard.Remove (tmp);
			}
			CardListVo listVo = GetOneCardSuit_Single (lastThreeCard, null);
			if (listVo == null) {
				return null;
			}

			List<CardVo> lastOneCard = listVo.GetCards ();
			cards.Add(lastOneCard [0]);

			return new CardListVo (cards);
		}
		return null;
	} 

	/// <summary>
	/// Finds a three beating compareCard in the whole hand, then any pair among the cards left.
	/// Only the three is compared, so 9-9-9 with 3-3 answers 8-8-8 with K-K.
	/// </summary>
	private static CardListVo GetOneCardSuit_Gourd(List<CardVo> myCards, CardVo compareCard) {
		if (myCards.Count < 5) {
			return null;
		}

		CardListVo cards = GetOneCardSuit_Three (myCards, compareCard);
		if (cards == null) {
			return null;
		}

		List<CardVo> threeCard = cards.GetCards ();
		List<CardVo> lastCards = new List<CardVo> (myCards);
		foreach (CardVo v in threeCard) {
			lastCards.Remove (v);
		}

		CardListVo pairCard = GetOneCardSuit_Pair (lastCards, null);
		if (pairCard == null) {
			return null;
		}

		foreach (CardVo v in pairCard.GetCards ()) {
			threeCard.Add (v);
		}

		return new CardListVo (threeCard);
	} 

	/// <summary>
	/// 从我的手牌中查找最大的顺子
	/// </summary>
	/// <returns>The one card suit straight.</returns>
	/// <param name="myCards">My cards.</param>
	public static CardListVo GetOneCardSuit_Straight(List<CardVo> myCards, CardVo compareCard) {
		// Walks straights in FindStraight order and returns the first one that beats compareCard
		// and can be built without all five cards sharing a colour.
		if (myCards.Count < 5) {
			return null;
		}

		List<AIStraight> suits = FindStraight (myCards);
		foreach (AIStraight vo in suits) {
			enCardNum number = vo.CompareNum;

			if (compareCard != null) {
				enCardCompare rst = CardRule.CompareCardNum (number, compareCard.Num);

				// Equal compare rank: only the cards at that rank that strictly beat compareCard
				// stay in the straight's own copy. If none remain, this straight cannot answer and
				// is skipped.
				if (rst == enCardCompare.enLess) {
					continue;
				} else if (rst == enCardCompare.enEqual) {
					List<CardVo> equalCard = vo.Cards [number];
					bool bHave = false;
					List<CardVo> tmpVessel = new List<CardVo> (equalCard);
					foreach (CardVo v in tmpVessel) {
						rst = CardRule.CompareCard (v, compareCard);
						if (rst != enCardCompare.enGreater) {
							equalCard.Remove (v);
						} else {
							bHave = true;
						}
					}

					if (!bHave) {
						continue;
					}
				}
			}
			// Groups the straight's cards by colour to find colours present at every rank.
			Dictionary<enCardColor, List<CardVo>> colorDict = new Dictionary<enCardColor, List<CardVo>> ();

			foreach (KeyValuePair<enCardNum, List<CardVo>> dictVo in vo.Cards) {
				List<CardVo> cards = dictVo.Value;
				foreach (CardVo v in cards) {
					if (colorDict.ContainsKey (v.Color)) {
						colorDict [v.Color].Add (v);
					} else {
						List<CardVo> tmpVess = new List<CardVo> ();
						tmpVess.Add (v);
						colorDict.Add (v.Color, tmpVess);
					}
				}
			}

			bool bHave_ = true;
			foreach (KeyValuePair<enCardColor, List<CardVo>> dictV in colorDict) {
				if (!bHave_) {
					break;
				}
				List<CardVo> cards = dictV.Value;
				// A colour with as many cards as the straight has ranks covers every rank, so all
				// its cards are dropped. If that empties a rank, this straight exists only as a
				// flush and is skipped. This guarantees the result is never single-coloured.
				if (cards.Count == vo.Cards.Count) {
					foreach (CardVo tmpV in cards) {
						List<CardVo> vess = vo.Cards [tmpV.Num];
						vess.Remove (tmpV);

						if (vess.Count == 0) {
							bHave_ = false;
							break;
						}
					}
				}
			}

			if (!bHave_) {
				continue;
			}

			List<CardVo> rstVess = new List<CardVo> ();
			foreach (KeyValuePair<enCardNum, List<CardVo>> dictV in vo.Cards) {
				List<CardVo> vess = dictV.Value;
				// Each rank contributes its first card after sorting with CardRule.CompareCard.
				vess.Sort (
					delegate(CardVo lhm, CardVo rhm) {
						return (int)CardRule.CompareCard (lhm, rhm);
					}
				);
				rstVess.Add (vess [0]);
			}
			return new CardListVo (rstVess);
		}

		return null;
	}


	/// <summary>
	/// Among all straight flushes of every colour that beat compareCard, keeps the one whose top
	/// card compares lowest. A candidate replaces maxCard only when maxCard beats it, so maxCard
	/// ends as the lowest qualifying top card.
	/// </summary>
	private static CardListVo GetOneCardSuit_StraightFlush(List<CardVo> myCards, CardVo compareCard) {
		if (myCards.Count < 5) {
			return null;
		}

		Dictionary<enCardColor, List<CardVo>> colorDict = CardUtil.GetCardColorDict (myCards);

		CardVo maxCard = null;
		CardListVo findVo = null;
		foreach (KeyValuePair<enCardColor,List<CardVo>> dictVo in colorDict) {
			List<AIStraight> suits = FindStraight (dictVo.Value);
			
			foreach (AIStraight vo in suits) {
				enCardNum number = vo.CompareNum;
				
				List<CardVo> cards = vo.Cards [number];
				// The compare card of a straight flush is its CompareNum rank in this colour.
				CardVo tmpMax = new CardVo (number, cards [0].Color);
				
				if (compareCard != null) {//小于等于时跳过
					if (CardRule.CompareCard (tmpMax, compareCard) != enCardCompare.enGreater) {
						continue;
					}
				}

				if (maxCard != null) {
					if (CardRule.CompareCard (maxCard, tmpMax) != enCardCompare.enGreater) {
						continue;
					}
				}

				maxCard = tmpMax;
				
				List<CardVo> vess = new List<CardVo> ();
				foreach (KeyValuePair<enCardNum, List<CardVo>> dictV in vo.Cards) {
					List<CardVo> cardVess = dictV.Value;
					cardVess.Sort (
						delegate(CardVo lhm, CardVo rhm) {
							return (int)CardRule.CompareCard (lhm, rhm);
						}
					);
					
					vess.Add (cardVess [0]);
				}
				findVo = new CardListVo (vess);
			}
		}

		return findVo;
	}

	/// <summary>
	/// Enumerates partitions of the hand recursively. Types are tried in the fixed order straights,
	/// fours, gourds, pairs, singles, and each recursion bans every type before the one just taken,
	/// so suits always appear in that order within a partition. E.g. 7♠ 7♥ 9♦ yields two
	/// partitions: pair 7 with single 9, and three singles.
	/// </summary>
	public static AllCardsSuitProject GetSuitProject(List<CardVo> cardList, HashSet<enB2Rule> ban) {
		AllCardsSuitProject retProject = new AllCardsSuitProject ();

		Dictionary<enCardNum, List<CardVo>> numDict = CardUtil.GetCardNumDict (cardList);

		// cards2, cards3 and cards4 hold the rank groups of at least two, three and four cards, so
		// a group of four also feeds pairs and triples.
		List<List<CardVo>> cards2 = new List<List<CardVo>> ();
		List<List<CardVo>> cards3 = new List<List<CardVo>> ();
		List<List<CardVo>> cards4 = new List<List<CardVo>> ();

		foreach (KeyValuePair<enCardNum,List<CardVo>> dictVo in numDict) {
			List<CardVo> cards = dictVo.Value;

			if (cards.Count >= 4) {
				cards2.Add (cards);
				cards4.Add (cards);

				cards.Sort (
					delegate(CardVo lhm, CardVo rhm) {
						return (int)lhm.Compare (rhm);
					}
				);

				cards3.Add (cards);
			} else if (cards.Count == 3) {
				cards2.Add (cards);
				cards3.Add (cards);
			} else if (cards.Count == 2) {
				cards2.Add (cards);
			} 
		}

		if (!ban.Contains (enB2Rule.Straight)) {
			// Straights recurse with the same ban, so several straights can stack in one
			// partition.
			List<CardListVo> strList = GetAllStraight (cardList);

			if (strList.Count > 0) {

				foreach (CardListVo vo in strList) {
					List<CardVo> left = new List<CardVo> (cardList);
					CardUtil.RemoveCards (left, vo);

					if (left.Count == 0) {
						CardsSuitProject project = new CardsSuitProject ();
						project.AddCards (vo);

						retProject.AddProject (project);
					} else {
						// The straight is attached to each partition found for the rest of the
						// hand.
						AllCardsSuitProject projectList = GetSuitProject (left, ban);
						projectList.AddCardListVo (vo);

						retProject.AddProjectList (projectList);
					}
				}
			}

		}

		// From here on, straights are banned in every recursion.
		HashSet<enB2Rule> ban_ = new HashSet<enB2Rule> (ban);
		ban_.Add (enB2Rule.Straight);
		if (!ban_.Contains (enB2Rule.FourWithSingle)) {
			if (cardList.Count >= 5) {
				foreach (List<CardVo> v in cards4) {
					List<CardVo> cv = new List<CardVo> (v);
					List<CardVo> left = new List<CardVo> (cardList);
					CardUtil.RemoveCards (left, cv);

					// Exactly one leftover card becomes the kicker and closes the partition.
					// Otherwise each leftover card is tried in turn as the kicker, and the rest is
					// recursed.
					if (left.Count == 1) {
						CardsSuitProject project = new CardsSuitProject ();
						cv.Add (left [0]);
						project.AddCards (new CardListVo (cv));

						retProject.AddProject (project);
					} else {
						foreach (CardVo card in left) {
							List<CardVo> tmp = new List<CardVo> (v);
							tmp.Add (card);
							List<CardVo> lefts = new List<CardVo> (left);
							CardUtil.RemoveCard (lefts, card);

							AllCardsSuitProject projects = GetSuitProject (lefts, ban_);
							CardListVo cardlist = new CardListVo (tmp);
							projects.AddCardListVo(cardlist);
							retProject.AddProjectList (projects);
						}
					}
				}
			}
		}

		HashSet<enB2Rule> banNext = new HashSet<enB2Rule> (ban_);
		banNext.Add(enB2Rule.FourWithSingle);
		if (!banNext.Contains (enB2Rule.Gourd)) {
			if (cardList.Count >= 5) {
				foreach (List<CardVo> cards3V in cards3) {
					foreach (List<CardVo> card in cards2) {
						// A triple never takes its pair from its own rank.
						if (card [0].Num == cards3V [0].Num) {
							continue;
						}

						List<CardVo> cv = new List<CardVo> ();
						// Uses the first three cards of the triple's group and the first two of
						// the pair's group. Any further cards of those ranks stay in the
						// remainder.
						cv.Add (cards3V [0]);
						cv.Add (cards3V [1]);
						cv.Add (cards3V [2]);

						cv.Add (card [0]);
						cv.Add (card [1]);

						List<CardVo> left = new List<CardVo> (cardList);
						CardUtil.RemoveCards (left, cv);

						if (left.Count == 0) {
							CardsSuitProject project = new CardsSuitProject ();
							project.AddCards (new CardListVo (cv));

							retProject.AddProject (project);
						} else {
							AllCardsSuitProject projects = GetSuitProject (left, banNext);
							CardListVo cardlist = new CardListVo (cv);
							projects.AddCardListVo(cardlist);
							retProject.AddProjectList (projects);
						}
					}
				}
			}
		}

		// Gourds join the ban, so deeper levels may only add pairs and singles.
		HashSet<enB2Rule> banNextNext = new HashSet<enB2Rule> (new HashSet<enB2Rule>(banNext){enB2Rule.Gourd});
		banNextNext.Add (enB2Rule.Gourd); 
		if (!banNextNext.Contains (enB2Rule.Pair)) {
			if (cardList.Count >= 2) {
				foreach (List<CardVo> card in cards2) {
					List<CardVo> cv = new List<CardVo> ();
					cv.Add (card [0]);
					cv.Add (card [1]);

					List<CardVo> left = new List<CardVo> (cardList);
					CardUtil.RemoveCards (left, cv);

					if (left.Count == 0) {
						CardsSuitProject project = new CardsSuitProject ();
						project.AddCards (new CardListVo (cv));

						retProject.AddProject (project);
					} else {
						AllCardsSuitProject projects = GetSuitProject (left, banNextNext);
						CardListVo cardlist = new CardListVo (cv);
						projects.AddCardListVo(cardlist);
						retProject.AddProjectList (projects);
					}						
				}
			}
		}

		HashSet<enB2Rule> banNextNextNext = new HashSet<enB2Rule> (new HashSet<enB2Rule>(banNextNext){enB2Rule.Pair});
		banNextNextNext.Add (enB2Rule.Pair); 
		// Singles are never added to a ban here, so each call closes with one partition holding
		// every remaining card as a single. An empty hand gives an empty partition, which scores
		// 0.
		if (!banNextNextNext.Contains (enB2Rule.Single)) {
			CardsSuitProject singles = new CardsSuitProject ();
			foreach (CardVo vo in cardList) {
				List<CardVo> cs = new List<CardVo> ();
				cs.Add (vo);
				singles.AddCards (new CardListVo (cs));
			}

			retProject.AddProject (singles);
		}

		return retProject;
	}

	/// <summary>
	/// Best partition of a hand: the one with the lowest summed GetScore against the given opponent
	/// card count.
	/// </summary>
	public static AIBestSuit GetMinScore(List<CardVo> handList, int lastPlayerHandCards) {
		AllCardsSuitProject allSuitProject = GetSuitProject (handList, new HashSet<enB2Rule> ());

		return GetMinScore (allSuitProject, lastPlayerHandCards);
	}
	private static AIBestSuit GetMinScore(AllCardsSuitProject allSuitProject, int lastPlayerHandCards) {
		AIBestSuit retBest = new AIBestSuit ();
		int total = 99999999;

		// Strict comparison keeps the first of equal-scoring partitions.
		foreach (CardsSuitProject p in allSuitProject.m_project) {
			int score = GetScore (p, lastPlayerHandCards);
			if (total > score) {
				total = score;
				retBest.Project = p;
				retBest.Score = score;
			}
		}
		return retBest;
	}

	/// <summary>
	/// 每张牌代表一定分数，计算出牌组合的总分数
	/// </summary>
	/// <returns>The score.</returns>
	/// <param name="cards">Cards.</param>
	public static int GetScore(CardListVo cardListVo, int lastPlayerHandCards) {

		// Lower is better. Each type has a base band minus the compare value, so within a type
		// higher cards score lower. A 2 gets a bonus when the count is 1 to 7 and is set to -1
		// otherwise. E.g. a single 2 against 8 cards scores -1, and against 3 cards scores 8000
		// minus its compare value.
		int retValue = 0;

		B2CardSuit cardSuit = B2RuleUtil.GetCardSuit (cardListVo);
		switch (cardSuit.Rule) {
		case enB2Rule.Single:
			retValue = 10000 - B2Rule.GetCardCompareValue (cardSuit.CompareCard);
			if (cardSuit.CompareCard.Num == MaxCard.Num) {//单牌最大黑桃2的优先级
				if (lastPlayerHandCards > 0 && lastPlayerHandCards <= 7) {//除非下家牌少于7张
					retValue -= 2000;
				} else {
					retValue = -1;
				}
			}
			
			break;
		case enB2Rule.Pair:
			// Pairs score 1000 lower when the opponent holds more than five cards, and 1000 higher
			// at five or fewer.
			if (lastPlayerHandCards > 5) {
				retValue = 10000 - B2Rule.GetCardCompareValue (cardSuit.CompareCard) - 1000;
			} else {
				retValue = 10000 - B2Rule.GetCardCompareValue (cardSuit.CompareCard) + 1000;
			}

			if (cardSuit.CompareCard.Num == MaxCard.Num) {
				if (lastPlayerHandCards > 0 && lastPlayerHandCards <= 7) {
					retValue -= 1500;
				} else {
					retValue = -1;
				}
			}

			break;
		case enB2Rule.Gourd:
			// The gourd band is 15000, above singles and pairs.
			retValue = 10000 - B2Rule.GetCardCompareValue (cardSuit.CompareCard) + 5000;

			if (cardSuit.CompareCard.Num == MaxCard.Num) {
				if (lastPlayerHandCards > 0 && lastPlayerHandCards <= 7) {//除非下家牌少于7张
					retValue -= 1500;
				} else {
					retValue = -1;
				}
			}

			break;
		case enB2Rule.Straight:
			// Straights use a 20000 band when the opponent holds more than three cards, and 41000
			// at three or fewer.
			if (lastPlayerHandCards > 3) {
				retValue = 20000 - B2Rule.GetCardCompareValue (cardSuit.CompareCard);
			} else {
				retValue = 40000 - B2Rule.GetCardCompareValue (cardSuit.CompareCard) + 1000;
			}

			break;
		case enB2Rule.FourWithSingle:
			// Four-with-single scores 400 minus its compare value at 1 to 5 opponent cards,
			// otherwise a flat -400.
			if (lastPlayerHandCards > 0 && lastPlayerHandCards < 6) {//牌少了后，尽量把该牌型走完。
				retValue = 400 - B2Rule.GetCardCompareValue (cardSuit.CompareCard);
			} else {
				retValue = -400;
			}

			CardVo firstCard = B2RuleUtil.FirstCard;
			// When the four is not of FirstCard's rank, a FirstCard among the cards can only be
			// the kicker, and that adds 800.
			if (cardSuit.CompareCard.Num != firstCard.Num) {
				List<CardVo> vess = cardListVo.GetCards ();
				foreach (CardVo v in vess) {
					if (v.Num == firstCard.Num && v.Color == firstCard.Color) {
						retValue += 800;
						break;
					}
				}
			}

			break;
		case enB2Rule.StraightFlush:
			// A straight flush scores 200 minus its compare value at 1 to 5 opponent cards,
			// otherwise a flat -600.
			if (lastPlayerHandCards > 0 && lastPlayerHandCards < 6) {
				retValue = 200 - B2Rule.GetCardCompareValue (cardSuit.CompareCard);
			} else {
				retValue = -600;
			}
			break;
		}

		return retValue;
	}

	/// <summary>
	/// 每张牌代表一定分数，计算出出牌组合的总分数
	/// </summary>
	/// <returns>The score.</returns>
	/// <param name="cards">Cards.</param>
	public static int GetScore(CardsSuitProject suitProject, int lastPlayerHandCards) {

		// A partition's score is the plain sum. Against 13 cards, a gourd costs 15000 minus its
		// value, while the same five cards as three singles and a pair cost 39000 minus their
		// values.
		int totalScore = 0;

		foreach (CardListVo vo in suitProject.CardSuitList) {
			int rstScore = GetScore(vo, lastPlayerHandCards);

			totalScore += rstScore;
		}

		return totalScore;
	}

	/// <summary>
	/// Straights for partitioning. For each rank set it adds one straight, except the last rank
	/// enumerated, which yields one straight per card. If a colour covers every rank, that straight
	/// flush alone is added for the set.
	/// </summary>
	public static List<CardListVo> GetAllStraight(List<CardVo> myCards) {
		List<CardListVo> findVo = new List<CardListVo> ();
		if (myCards.Count < 5) {
			return findVo;
		}

		List<AIStraight> suits = FindStraight (myCards);
		foreach (AIStraight vo in suits) {
			enCardNum number = vo.CompareNum;

			Dictionary<enCardColor, List<CardVo>> colorDict = new Dictionary<enCardColor, List<CardVo>> ();
			foreach (KeyValuePair<enCardNum, List<CardVo>> dictVo in vo.Cards) {
				List<CardVo> cards = dictVo.Value;
				foreach (CardVo v in cards) {
					if (colorDict.ContainsKey (v.Color)) {
						colorDict [v.Color].Add (v);
					} else {
						List<CardVo> tmpVess = new List<CardVo> ();
						tmpVess.Add (v);
						colorDict.Add (v.Color, tmpVess);
					}
				}
			}

			bool bHaveCheck = false;
			foreach (KeyValuePair<enCardColor, List<CardVo>> dictV in colorDict) {
				List<CardVo> cards = dictV.Value;

				if (cards.Count == vo.Cards.Count) {
					findVo.Add (new CardListVo (cards));
					bHaveCheck = true;
					break;
				}
			}
			if (bHaveCheck) {
				continue;
			}

			List<CardVo> cv = new List<CardVo> ();
			int i = 0;
			foreach (KeyValuePair<enCardNum, List<CardVo>> dictV in vo.Cards) {
				List<CardVo> cards = dictV.Value;

				// The first four ranks take their first card after CompareCard sorting; the fifth
				// branches. E.g. two cards at that rank give two straights.
				if (i < 4) {
					cards.Sort (
						delegate(CardVo lhm, CardVo rhm) {
							return (int)CardRule.CompareCard (lhm, rhm);
						}
					);

					cv.Add (cards [0]);
				} else {
					foreach (CardVo v in cards) {
						List<CardVo> tmpVess = new List<CardVo> (cv);
						tmpVess.Add (v);

						findVo.Add (new CardListVo (tmpVess));
					}
				}
				i++;
			}
		}

		return findVo;
	}

	/// <summary>
	/// 查找所有顺子，重复的取其中一个，不用花色区分
	/// </summary>
	/// <returns>The all card suit straight.</returns>
	/// <param name="myCards">My cards.</param>
	/// <param name="compare">Compare.</param>
	public static List<CardListVo> GetAllCardSuit_Straight(List<CardVo> myCards, CardVo compareCard) {
		// Produces every combination of one card per rank, minus the all-one-colour ones. E.g. two
		// cards at each of the five ranks give 32 combinations, less any flush.
		List<CardListVo> findVo = new List<CardListVo> ();

		if (myCards.Count < 5) {
			return findVo;
		}

		List<AIStraight> suits = FindStraight (myCards);
		foreach (AIStraight vo in suits) {
			enCardNum number = vo.CompareNum;

			// Same compare filter as GetOneCardSuit_Straight. It edits only the straight's own
			// copy of the cards.
			if (compareCard != null) {
				enCardCompare rst = CardRule.CompareCardNum (number, compareCard.Num);

				if (rst == enCardCompare.enLess) {
					continue;
				} else if (rst == enCardCompare.enEqual) {
					List<CardVo> equalCards = vo.Cards [number];
					
					bool bHave = false;
					//REMOVE无法删除遍历中的KEY
					List<CardVo> tmpVess = new List<CardVo>(equalCards);
					foreach (CardVo v in tmpVess) {
						rst = CardRule.CompareCard (v, compareCard);
						if (rst != enCardCompare.enGreater) {
							equalCards.Remove (v);
						} else {
							bHave = true;
						}
					}

					if (!bHave) {
						continue;
					}
				}
			}

			List<List<CardVo>> cardsList = vo.GetList ();
			List<CardVo> tenCard = cardsList [0];
			List<CardVo> jqkCard = cardsList [1];
			List<CardVo> aCard = cardsList [2];
			List<CardVo> twCard = cardsList [3];
			List<CardVo> thrCard = cardsList [4];

			foreach (CardVo tenV in tenCard) {
				foreach (CardVo jqkV in jqkCard) {
					foreach (CardVo v in aCard) {
						foreach (CardVo twoV in twCard) {
							foreach (CardVo thrV in thrCard) {
								// All five cards in one colour form a straight flush, which is
								// left to the straight-flush search.
								if (tenV.Color == jqkV.Color && jqkV.Color == v.Color && v.Color == twoV.Color && twoV.Color == thrV.Color) {
									continue;
								}

								List<CardVo> cardVess = new List<CardVo>();
								cardVess.Add(tenV);
								cardVess.Add(jqkV);
								cardVess.Add(v);
								cardVess.Add(twoV);
								cardVess.Add(thrV);

								findVo.Add(new CardListVo(cardVess));
							}
						}
					}
				}
			}
		}

		return findVo;
	}

	/// <summary>
	/// 获取所有同花顺
	/// </summary>
	/// <returns>The all card suit straight flush.</returns>
	/// <param name="myCards">My cards.</param>
	/// <param name="compareCard">Compare card.</param>
	private static List<CardListVo> GetAllCardSuit_StraightFlush(List<CardVo> myCards, CardVo compareCard) {
		// Lists every straight flush of every colour that beats compareCard, with no best pick.
		List<CardListVo> findVo = new List<CardListVo> ();

		if (myCards.Count < 5) {
			return findVo;
		}

		Dictionary<enCardColor, List<CardVo>> colorDict = CardUtil.GetCardColorDict (myCards);

		foreach (KeyValuePair<enCardColor,List<CardVo>> dictVo in colorDict) {
			List<AIStraight> suits = FindStraight (dictVo.Value);

			foreach (AIStraight vo in suits) {
				enCardNum number = vo.CompareNum;

				List<CardVo> cards = vo.Cards [number];
				CardVo tmpMax = new CardVo (number, cards [0].Color);

				if (compareCard != null) {//小于等于时跳过
					if (CardRule.CompareCard (tmpMax, compareCard) != enCardCompare.enGreater) {
						continue;
					}
				}
					
				List<CardVo> vess = new List<CardVo> ();
				foreach (KeyValuePair<enCardNum, List<CardVo>> dictV in vo.Cards) {
					List<CardVo> cardVess = dictV.Value;
					// Within one colour each rank holds one card, so index 0 is that card.
					vess.Add (cardVess [0]);
				}
				findVo.Add (new CardListVo (vess));
			}
		}

		return findVo;
	}

	/// <summary>
	/// 查找顺子
	/// </summary>
	/// <returns>The straight.</returns>
	/// <param name="list">List.</param>
	public static List<AIStraight> FindStraight(List<CardVo> list) {
		// Finds which of the ten fixed straights the hand covers. It needs at least five distinct
		// ranks. Each AIStraight holds copies of the hand's cards per rank, so callers may edit
		// them freely. The result is sorted by CardRule.CompareCardNum of the compare ranks.
		List<AIStraight> suits = new List<AIStraight> ();

		Dictionary<enCardNum, List<CardVo>> numDict = CardUtil.GetCardNumDict (list);
		if (numDict.Count < 5) {
			return suits;
		}

		// Copied so the removals below never touch the shared table.
		Dictionary<enCardNum, List<enCardNum>> straightDict = 
			new Dictionary<enCardNum, List<enCardNum>>(m_straight);

		foreach (enCardNum number in CardUtil.NumArray) {
			if (number == enCardNum.enRedJoker || number == enCardNum.enBlackJoker) {
				continue;
			}
			if (!numDict.ContainsKey (number)) {
				// Relies on InitStragiht having run: every non-joker rank must be a key here, or
				// the Dictionary indexer throws KeyNotFoundException.
				List<enCardNum> remove = m_card2straight[number];

				foreach(enCardNum rm in remove) {
					straightDict.Remove(rm);
				}
			}
		}

		foreach (KeyValuePair<enCardNum, List<enCardNum>> vo in straightDict) {
			enCardNum k = vo.Key;
			List<enCardNum> v = vo.Value;

			// Rechecks every rank of each surviving straight before building it.
			bool haveAll = true;
			foreach(enCardNum n in v){
				if(!numDict.ContainsKey(n)) {
					haveAll = false;
					break;
				}
			}
			if(haveAll) {
				AIStraight s = new AIStraight();
				s.CompareNum = k;
				foreach(enCardNum n in v) {
					s.Cards.Add(n, new List<CardVo>(numDict[n]));
				}

				suits.Add(s);
			}
		}

		if (suits.Count > 1) {
			suits.Sort (
				delegate(AIStraight lhm, AIStraight rhm) {
					return (int)CardRule.CompareCardNum (lhm.CompareNum, rhm.CompareNum);
				}
			);
		}
		
		return suits;
	}
	/// <summary>
	/// 获取所有单牌
	/// </summary>
	/// <returns>The all card suit single.</returns>
	/// <param name="myCards">My cards.</param>
	/// <param name="compareCard">Compare card.</param>
	private static List<CardListVo> GetAllCardSuit_Single(List<CardVo> myCards, CardVo compareCard) {
		// Every card strictly beating compareCard, or every card when compareCard is null, in the
		// list's own order.
		List<CardListVo> findVo = new List<CardListVo> ();

		foreach (CardVo vo in myCards) {
			if (compareCard != null) {
				if (vo.Compare (compareCard) != enCardCompare.enGreater) {
					continue;
				}
			}

			List<CardVo> f = new List<CardVo> ();
			f.Add (vo);
			findVo.Add (new CardListVo (f));
		}
		return findVo;
	} 

	/// <summary>
	/// 获取所有对牌
	/// </summary>
	/// <returns>The all card suit pair.</returns>
	/// <param name="myCards">My cards.</param>
	/// <param name="compareCard">Compare card.</param>
	private static List<CardListVo> GetAllCardSuit_Pair(List<CardVo> myCards, CardVo compareCard) {
		// Each unordered pair within a rank group whose first card under inverted order beats
		// compareCard. E.g. three 8s with a null compare give 3 pairs. If only the first 8 beats
		// compareCard, 2 pairs remain, both containing it.
		List<CardListVo> findVo = new List<CardListVo> ();

		if (myCards.Count < 2) {
			return findVo;
		}

		Dictionary<enCardNum, List<CardVo>> cardNumDict = CardUtil.GetCardNumDict (myCards);

		foreach (KeyValuePair<enCardNum, List<CardVo>> dictVo in cardNumDict) {
			List<CardVo> cards = dictVo.Value;

			if (cards.Count <= 1) {
				continue;
			}
		
			if (compareCard != null) {
				// Lower ranks are dropped here; equal ranks go on to the per-card check below.
				if (CardRule.CompareCardNum (dictVo.Key, compareCard.Num) == enCardCompare.enLess) {
					continue;
				}
			}

			cards.Sort (CardRule.SortInvertedOrder);

			List<CardVo> pair = new List<CardVo> ();
			foreach (CardVo vo in cards) {
				if (compareCard != null) {
					if (vo.Compare (compareCard) != enCardCompare.enGreater) {
						// Inverted order lets the scan stop at the first card that fails.
						break;
					}
				}
				pair.Add (vo);
			}

			// Removing the earlier pair[j] cards keeps each unordered pair from being produced
			// twice.
			for (int i = 0; i < pair.Count; i++) {
				List<CardVo> cp = new List<CardVo> (cards);
				for (int j = 0; j < i; j++) {
					cp.Remove (pair [j]);
				}

				CardVo a = pair [i];
				cp.Remove (a);

				foreach (CardVo v in cp) {
					List<CardVo> f = new List<CardVo> ();

					f.Add (a);
					f.Add (v);
					findVo.Add (new CardListVo (f));
				}
			}
		}

		return findVo;
	} 

	/// <summary>
	/// 获取所有三条
	/// </summary>
	/// <returns>The all card suit three.</returns>
	/// <param name="myCards">My cards.</param>
	/// <param name="compareCard">Compare card.</param>
	private static List<CardListVo> GetAllCardSuit_Three(List<CardVo> myCards, CardVo compareCard) {
		// The rank must be strictly above compareCard's, so equal ranks never qualify. A four
		// gives four triples, each leaving out one card.
		List<CardListVo> findVo = new List<CardListVo> ();

		if (myCards.Count < 3) {
			return findVo;
		}

		Dictionary<enCardNum, List<CardVo>> cardNumDict = CardUtil.GetCardNumDict (myCards);

		foreach (KeyValuePair<enCardNum, List<CardVo>> dictVo in cardNumDict) {
			List<CardVo> cards = dictVo.Value;

			if (cards.Count <= 2) {
				continue;
			}

			if (compareCard != null) {
				if (CardRule.CompareCardNum (dictVo.Key, compareCard.Num) != enCardCompare.enGreater) {
					continue;
				}
			}

			if (cards.Count == 4) {
				foreach (CardVo v in cards) {
					List<CardVo> tmp = new List<CardVo> (cards);
					tmp.Remove (v);

					findVo.Add (new CardListVo (tmp));
				}
			} else if (cards.Count == 3) {
				findVo.Add (new CardListVo (cards));
			}
		}

		return findVo;
	} 

	/// <summary>
	/// 获取所有葫芦
	/// </summary>
	/// <returns>The all card suit gourd.</returns>
	/// <param name="myCards">My cards.</param>
	/// <param name="compareCard">Compare card.</param>
	private static List<CardListVo> GetAllCardSuit_Gourd(List<CardVo> myCards, CardVo compareCard) {
		// Every qualifying triple joined with every pair from the rest of the hand.
		List<CardListVo> findVo = new List<CardListVo> ();

		if (myCards.Count < 5) {
			return findVo;
		}

		List<CardListVo> threeCards = GetAllCardSuit_Three (myCards, compareCard);

		foreach (CardListVo vo in threeCards) {
			List<CardVo> cards = new List<CardVo> (myCards);
			CardUtil.RemoveCards (cards, vo);

			List<CardListVo> pairs = GetAllCardSuit_Pair(cards, null);

			foreach (CardListVo v in pairs) {
				List<CardVo> cardVess = vo.GetCards ();

				foreach (CardVo p in v.GetCards()) {
					cardVess.Add (p);
				}

				findVo.Add (new CardListVo (cardVess));
			}
		}

		return findVo;
	} 

	/// <summary>
	/// 获取所有4带1
	/// </summary>
	/// <returns>The all card suit four with single.</returns>
	/// <param name="myCards">My cards.</param>
	/// <param name="compareCard">Compare card.</param>
	private static List<CardListVo> GetAllCardSuit_FourWithSingle(List<CardVo> myCards, CardVo compareCard) {
		// Each four of a rank above compareCard's, paired with each remaining card as kicker. E.g.
		// four 9s in a 7-card hand give 3 plays.
		List<CardListVo> findVo = new List<CardListVo> ();

		if (myCards.Count < 5) {
			return findVo;
		}

		Dictionary<enCardNum, List<CardVo>> cardNumDict = CardUtil.GetCardNumDict (myCards);

		foreach (KeyValuePair<enCardNum, List<CardVo>> dictVo in cardNumDict) {
			List<CardVo> cards = dictVo.Value;

			if (cards.Count < 4) {
				continue;
			}

			if (compareCard != null) {
				if (CardRule.CompareCardNum (dictVo.Key, compareCard.Num) != enCardCompare.enGreater) {
					continue;
				}
			}

			List<CardVo> left = new List<CardVo> (myCards);
			CardUtil.RemoveCards (left, cards);

			List<CardListVo> singles = GetAllCardSuit_Single (left, null);

			foreach (CardListVo v in singles) {
				List<CardVo> tmp = new List<CardVo> (cards);
				List<CardVo> sin = v.GetCards ();
				tmp.Add (sin [0]);

				findVo.Add (new CardListVo (tmp));
			}
		}

		return findVo;
	}

	/// <summary>
	/// Classifies a play. Fours and straight flushes are enBomb. Other types are enNormal when some
	/// group in cardsVessel could still beat them, and enTop otherwise. The card counts of the
	/// other three seats give early enTop answers.
	/// </summary>
	public static enB2CardType CardType(enTableSite site, Dictionary<enCardNum, List<CardVo>> cardsVessel, CardListVo vo) {
		int nextHandCount = m_tableMgr.GetNextPlayer (site).GetHandCardCount ();
		int faceHandCount = m_tableMgr.GetFacePlayer (site).GetHandCardCount ();
		int frontHandCount = m_tableMgr.GetFrontPlayer (site).GetHandCardCount ();

		int minHandCardCount = Mathf.Min (Mathf.Min (nextHandCount, faceHandCount), frontHandCount);
		int maxHandCardCount = Mathf.Max (Mathf.Max (nextHandCount, faceHandCount), frontHandCount);


		//自己现在得出的牌
		B2CardSuit nowCardSuit = B2RuleUtil.GetCardSuit(vo);
		switch (nowCardSuit.Rule) {
		case enB2Rule.Single:
			foreach (KeyValuePair<enCardNum, List<CardVo>> pair in cardsVessel) {
				List<CardVo> cardVo = pair.Value;
				CardVo vessCard = cardVo [0];

				// Each rank group is judged by its first card only.
				if (vessCard.Compare (nowCardSuit.CompareCard) == enCardCompare.enGreater) {
					return enB2CardType.enNormal;
				}
			}
			return enB2CardType.enTop;
		case enB2Rule.Pair:
			// No other seat holds two cards, so no pair can answer.
			if (maxHandCardCount < 2) {
				return enB2CardType.enTop;
			}
			foreach (KeyValuePair<enCardNum, List<CardVo>> pair in cardsVessel) {
				List<CardVo> cardVo = pair.Value;
				if (cardVo.Count < 2) {
					continue;
				}

				CardVo vessCard = cardVo [0];
				if (vessCard.Compare (nowCardSuit.CompareCard) == enCardCompare.enGreater) {
					return enB2CardType.enNormal;
				}
			}
			return enB2CardType.enTop;
		case enB2Rule.Gourd:
			// No other seat holds five cards, so no gourd can answer.
			if (maxHandCardCount < 5) {
				return enB2CardType.enTop;
			}
			foreach (KeyValuePair<enCardNum, List<CardVo>> pair in cardsVessel) {
				List<CardVo> cardVo = pair.Value;
				if (cardVo.Count < 3) {
					continue;
				}
				
				CardVo vessCard = cardVo [0];
				if (vessCard.Compare (nowCardSuit.CompareCard) == enCardCompare.enGreater) {
					return enB2CardType.enNormal;
				}
			}
			return enB2CardType.enTop;
		case enB2Rule.Straight:
			if (maxHandCardCount < 5) {
				return enB2CardType.enTop;
			}
			//判断所有牌大小的逻辑不准确
			List<CardVo> allCards = new List<CardVo>();
			foreach(KeyValuePair<enCardNum, List<CardVo>> pair in cardsVessel){
				foreach(CardVo vo1 in pair.Value){
					allCards.Add(vo1);
				}
			}
			// With 26 or more tracked cards the straight search is skipped, and the play is taken
			// as normal.
			if(allCards.Count >= 26) {
				return enB2CardType.enNormal;
			}
			// Reuses the straight finder on all tracked cards. It returns null when no non-flush
			// straight beats the compare card.
			CardListVo compareVo = GetOneCardSuit_Straight(allCards, nowCardSuit.CompareCard);
			if (compareVo == null) {
				return enB2CardType.enTop;
			}
			return enB2CardType.enNormal;
		case enB2Rule.FourWithSingle:
			return enB2CardType.enBomb;
		case enB2Rule.StraightFlush:
			return enB2CardType.enBomb;
		}

		return enB2CardType.enNormal;
	}


	/// <summary>
	/// Row i of the table is the straight keyed by straightKeys[i], e.g. row 0 {2,3,4,5,6} is keyed
	/// en2 and row 9 {A,2,3,4,5} is keyed en5. The inverse index is filled in the same pass.
	/// </summary>
	private static void InitStragiht() {
		if (m_Inited) {
			return;
		};
		m_Inited = true;

		enCardNum[,] straight = {
			{enCardNum.en2, enCardNum.en3, enCardNum.en4, enCardNum.en5, enCardNum.en6},
			{enCardNum.en10, enCardNum.enJ, enCardNum.enQ, enCardNum.enK, enCardNum.enA},
			{enCardNum.en9, enCardNum.en10, enCardNum.enJ, enCardNum.enQ, enCardNum.enK},
			{enCardNum.en8, enCardNum.en9, enCardNum.en10, enCardNum.enJ, enCardNum.enQ},
			{enCardNum.en7, enCardNum.en8, enCardNum.en9, enCardNum.en10, enCardNum.enJ},
			{enCardNum.en6, enCardNum.en7, enCardNum.en8, enCardNum.en9, enCardNum.en10},
			{enCardNum.en5, enCardNum.en6, enCardNum.en7, enCardNum.en8, enCardNum.en9},
			{enCardNum.en4, enCardNum.en5, enCardNum.en6, enCardNum.en7, enCardNum.en8},
			{enCardNum.en3, enCardNum.en4, enCardNum.en5, enCardNum.en6, enCardNum.en7},
			{enCardNum.enA, enCardNum.en2, enCardNum.en3, enCardNum.en4, enCardNum.en5}
		};

		enCardNum[] straightKeys = {enCardNum.en2, enCardNum.enA, enCardNum.enK, enCardNum.enQ, enCardNum.enJ, enCardNum.en10, enCardNum.en9, enCardNum.en8, enCardNum.en7, enCardNum.en5};

		// Clearing first means a rebuild cannot leave duplicate entries.
		m_straight.Clear();
		m_card2straight.Clear();

		int count1 = straight.GetLength(0);
		int count2 = straight.GetLength(1);
		for(int i = 0; i < count1; i++) {
			enCardNum n = straightKeys[i];
			List<enCardNum> vo = new List<enCardNum>();
			for(int j = 0;j < count2; j++){
				enCardNum num = straight[i, j];
				vo.Add(num);

				if(m_card2straight.ContainsKey(num)) {
					m_card2straight[num].Add(n);
				} else {
					List<enCardNum> tmp = new List<enCardNum>();
					tmp.Add(n);
					m_card2straight.Add(num, tmp);
				}
			}

			m_straight.Add(straightKeys[i], vo);

		}
	}

}
