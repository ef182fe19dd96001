/*
 * Static helpers for a four-seat card table view. They map server seat ids to screen positions,
 * run turn clocks, spawn pass and win effects, and lay out and voice each played hand.
 * CreatePlayCardsItem classifies a hand through B2RuleUtil, reorders it with Sort, picks a prefab,
 * sound ids and effect, then fills the card slots. The shared static SoundIndex switches between
 * the A and B sound calls on successive plays. Delayed effects use an empty DOTween sequence whose
 * OnComplete fires after the delay, and the result helpers turn an AllMovePlayer into text,
 * colours and a win flag.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class B2TableUtil
{
    /// <summary>
    /// Visual category of a played hand. Only enNormal uses the generic PlayCardsView layout; every
    /// other value fills fixed named slots in a special prefab.
    /// </summary>
    public enum enB2CardEffect {
        enNormal,
        enBig2,
        enThree,
        enStraight,
        enGourd,
        enFourWithSingle,
        enStraightFlush
    }

    private static Dictionary<string, int> lookup;

    /// <summary>
    /// Shared across all calls. CreatePlayCardsItem reads its parity to pick the A or B sound call
    /// and increments it once per hand.
    /// </summary>
    public static int SoundIndex = 0;

    /// <summary>
    /// Seats are numbered 1 to 4 and wrap after 4, so meSite 3 gives next 4, face 1 and front 2.
    /// meSite is expected to be in 1..4, because the wrap only triggers when a sum is exactly 5.
    /// </summary>
    public static PlayerSite GetPlayerSite(int meSite)
    {
        var ret = new PlayerSite();

        ret.me.id = meSite;
        ret.me.site = enTableSite.Me;

        ret.next.id = ret.me.id + 1 == 5 ? 1 : ret.me.id + 1;
        ret.next.site = enTableSite.Next;

        ret.face.id = ret.next.id + 1 == 5 ? 1 : ret.next.id + 1;
        ret.face.site = enTableSite.Face;

        ret.front.id = ret.face.id + 1 == 5 ? 1 : ret.face.id + 1;
        ret.front.site = enTableSite.Front;

        return ret;
    }

    /// <summary>
    /// Checks the seats in order. An id held by none of the four seats is logged and returns None
    /// rather than throwing.
    /// </summary>
    public static enTableSite GetPlaySiteById(PlayerSite site, int id)
    {
        if (site.me.id == id)
        {
            return enTableSite.Me;
        }
        else if (site.next.id == id)
        {
            return enTableSite.Next;
        }
        else if (site.face.id == id)
        {
            return enTableSite.Face;
        }
        else if (site.front.id == id)
        {
            return enTableSite.Front;
        }

        Debug.LogFormat("can not find the site by id :{0}", id);
        return enTableSite.None;
    }

    /// <summary>
    /// Shows the clock, restarts the countdown at timeout seconds, and hooks the per-second and
    /// finish callbacks. Those callbacks capture ClockGo, ClockImg and txt; EndClock detaches them.
    /// </summary>
    public static void StartClock(GameObject ClockGo, Image ClockImg, TimerUtil timerUtil, int timeout, bool isMe = false)
    {
        if(ClockGo != null)
        {
            ClockGo.SetActive(true);
        }

        if (timerUtil!=null)
        {
            // Starting from the idle animation and white text resets a clock that an earlier
            // countdown left in its red warning state.
            var animator = ClockGo.transform.Get<Animator>("img_clock");
            if(animator != null)
            {
                animator.Play("eff_clock_off");
            }

            var txt = timerUtil.GetComponent<Text>();
            txt.color = ColorUtil.GetColor(enColor.enWhite);

            timerUtil.SetFormatType(enTimerFormatType.Second);
            timerUtil.SetBegin(timeout, true);

            timerUtil.SecondCallback = (time) => {

                // The fill shrinks with the remaining time: timeout 15 and time 6 give 0.4.
                ClockImg.fillAmount = (float)time / (float)timeout;

                // On each of the last three ticks the callback replays the warning animation and
                // sets the text red. For the local player it also plays the warning sound on every
                // one of those ticks.
                if (time <= 3)
                {
                    if (animator!=null)
                    {
                        animator.Play("eff_clock_on");
                    }
                    txt.color = ColorUtil.GetColor(enColor.enRed);

                    if (isMe)
                    {
                        MgrHelper.SoundMgr.PlayEffect("112");
                    }
                }
            };

            // Hides the clock when the countdown runs out on its own.
            timerUtil.OverCallback = () => {
                ClockGo.SetActive(false);
            };
        }
    }


    /// <summary>
    /// Stops the timer and clears both callbacks so a pending tick cannot recolour or hide the
    /// clock after the turn. Either argument may be null.
    /// </summary>
    public static void EndClock(GameObject ClockGo, TimerUtil timerUtil)
    {
        if (timerUtil != null)
        {
            timerUtil.SetBegin(0, false);
            timerUtil.OverCallback = null;
            timerUtil.SecondCallback = null;
        }
        if (ClockGo != null)
        {
            ClockGo.SetActive(false);
        }
    }

    /// <summary>
    /// Clears earlier children first, so only one pass marker stays under the parent.
    /// </summary>
    public static void DoPass(Transform parent)
    {
        parent.ClearChild();
        GameObject go = PathUtil.GetGameUI("eff_pass");
        go.transform.SetParent(parent, false);
        go.transform.localPosition = Vector3.zero;
    }

    public static void ShowWin(Transform parent, float delay, float durtion)
    {
        // The empty sequence with a prepended interval acts as a delay timer, so the effect is
        // created in OnComplete, delay seconds later.
        Sequence s = DOTween.Sequence();
        s.PrependInterval(delay);
        s.OnComplete(() =>
        {
            GameObject go = PathUtil.GetGameUI("eff_win");
            go.transform.SetParent(parent, false);
            go.transform.localPosition = Vector3.zero;
        });
    }

    /// <summary>
    /// Only streaks 2, 3 and 4 get a number sprite, and any other value hides the streak badge. If
    /// the prefab has no img_bg_continuous child, the badge is left as it is.
    /// </summary>
    public static void ShowMyWin(Transform parent, float delay, int winningStreak)
    {
        Sequence s = DOTween.Sequence();
        s.PrependInterval(delay);
        s.OnComplete(() =>
        {
            GameObject go = PathUtil.GetGameUI("eff_win_me");
            go.transform.SetParent(parent, false);
            go.transform.localPosition = Vector3.zero;
            var img_pre = go.transform.Get<Transform>("img_bg_continuous");
            if(img_pre == null)
            {
                return;
            }
            string sprite_name = string.Empty;
            if (winningStreak == 2)
            {
                sprite_name = "pk_win_2";
            }
            else if (winningStreak == 3)
            {
                sprite_name = "pk_win_3";
            }
            else if (winningStreak == 4)
            {
                sprite_name = "pk_win_4";
            }

            if (sprite_name == string.Empty)
            {
                img_pre.gameObject.SetActive(false);
            }
            else 
            {
                var img = img_pre.Get<Image>("img_num");
                if (img != null)
                {

                    img.sprite = PathUtil.GetImage(sprite_name);
                }
            }    
        });
    }

    /// <summary>
    /// Spawns at once, unlike the delayed win effects.
    /// </summary>
    public static void ShowRoundWin(Transform parent)
    {
        var go = PathUtil.GetGameUI("eff_round_win");
        go.transform.SetParent(parent, false);
        go.transform.localPosition = Vector3.zero;
    }

    public static void ShowRoundWinAvatar(Transform parent, float delay)
    {
        Sequence s = DOTween.Sequence();
        s.PrependInterval(delay);
        s.OnComplete(() =>
        {
            // Loads through the particle loader rather than the UI prefab loader.
            var go = PathUtil.GetParticleItem("Par_FaviconWinner");
            go.transform.SetParent(parent, false);
            go.transform.localPosition = Vector3.zero;
        });
    }

    /// <summary>
    /// Kills running tweens first so repeated calls don't stack. The list jumps to scale 1.8 and
    /// then tweens relatively by 1 - 1.8 = -0.8 over 0.35 s, ending at scale 1.
    /// </summary>
    public static void ClearPlayCards(Transform list)
    {
        list.DOKill();
        list.localScale = new Vector3(1.8f, 1.8f, 1);

        var rto = Vector3.one - list.localScale;
        list.DOScale(rto, 0.35f).SetRelative().SetEase(Ease.InOutQuint);
    }

    /// <summary>
    /// SetParent here keeps the world position, unlike the other helpers, which pass false. The
    /// object is named after its card.
    /// </summary>
    public static void CreateMiniCardItem(Transform list, CardVo vo)
    {
        GameObject go = PathUtil.GetGameUI("item_play_card");
        go.transform.SetParent(list);
        go.transform.localScale = Vector3.one;
        go.name = CardViewUtil.GetCardName(vo);
        HandCardItemView cs = go.AddComponent<HandCardItemView>();
        cs.CardVo = vo;
        cs.InitData();
    }

    /// <summary>
    /// Classifies and sorts the hand, chooses the prefab key, effect and sound ids from its rule,
    /// plays the sounds, and then clones cardSuit[specs] under parent. specs must be a key in
    /// cardSuit, or the indexer throws.
    /// </summary>
    public static void CreatePlayCardsItem(Transform parent, CardListVo vo, Dictionary<string, Transform> cardSuit)
    {
        var effect = enB2CardEffect.enNormal;

        var specs = "special_card_normal";
        var suit = B2RuleUtil.GetCardSuit(vo);
        var cardlist = vo.GetCards();

        /// 语音特效
        string sound1 = "none" ;
        string sound2 = "none";
        // The sorted order decides which card lands in which named slot below. For normal hands
        // PlayCardsView receives vo, not this list.
        cardlist = Sort(suit, cardlist);

        switch (suit.Rule)
        {
            case enB2Rule.Single:
                //单牌
            {
                // A single that equals B2AIUtil.MaxCard gets the big-two effect. Any other single
                // uses 904 plus the card's rank value as its sound id, so a rank value of 5 gives
                // "909".
                if (suit.CompareCard.Compare(B2AIUtil.MaxCard) == 0)
                {
                    effect = enB2CardEffect.enBig2;
                    specs = "special_card_bigtwo";
                    sound1 = "924";
                }
                else
                {
                    effect = enB2CardEffect.enNormal;
                    specs = "special_card_normal";
                    sound1 = string.Format("{0}", 904 + (int)suit.CompareCard.Num);
                }
            }
            break;

            case enB2Rule.Pair:
            //对牌
            {
                effect = enB2CardEffect.enNormal;
                specs = "special_card_normal";
                sound1 = "918";
                // A pair plays two sounds: the fixed pair id and the rank-based id computed as for
                // singles.
                sound2 = string.Format("{0}", 904 + (int)suit.CompareCard.Num);
            }
            break;

            case enB2Rule.Three:
                //三条
                {
                    effect = enB2CardEffect.enThree;
                    specs = "special_card_three";
                    sound1 = "919";
                } break;

            case enB2Rule.Straight:
                //顺子
                {
                    effect = enB2CardEffect.enStraight;
                    specs = "special_card_Straight";
                    sound1 = "920";
               
                } break;

            case enB2Rule.Gourd:
                //葫芦
                {
                    effect = enB2CardEffect.enGourd;
                    specs = "special_card_FullHouse";
                    sound1 = "921";
                
                } break;
            case enB2Rule.FourWithSingle:
                //铁支
                {
                    effect = enB2CardEffect.enFourWithSingle;
                    specs = "special_card_FourOfAKind";
                    sound1 = "922";
                    
                } break;

            case enB2Rule.StraightFlush:
                //同花顺
                {
                    effect = enB2CardEffect.enStraightFlush;
                    specs = "special_card_Flush";
                    sound1 = "923";
                   
                } break;

            // Unlisted rules leave both sounds as "none", so the single-sound call receives
            // "none".
            default:
                {
                    effect = enB2CardEffect.enNormal;
                    specs = "special_card_normal";
                } break;
        }

        // An even SoundIndex uses the A calls and an odd one the B calls. When there is a second
        // sound, sound2 is passed first.
        if(SoundIndex % 2 == 0)
        {
            if(sound2 != "none")
            {
                MgrHelper.SoundMgr.Play2EffectA(sound2, sound1);
            }else
            {
                MgrHelper.SoundMgr.PlayEffectA(sound1);
            }
        }else
        {
            if (sound2 != "none")
            {
                MgrHelper.SoundMgr.Play2EffectB(sound2, sound1);
            }
            else
            {
                MgrHelper.SoundMgr.PlayEffectB(sound1);
            }
        }

        SoundIndex++;

        GameObject go = UnityEngine.Object.Instantiate(cardSuit[specs].gameObject);
        if (go == null)
        {
            Debug.LogFormat("lost {0}", specs);
            return;
        }

        go.transform.SetParent(parent, false);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);

        // Normal hands let PlayCardsView build cards from item_poker_card_2. Special prefabs have
        // fixed child slots instead.
        if (effect == enB2CardEffect.enNormal)
        {
            PlayCardsView cs = go.AddComponent<PlayCardsView>();
            cs.CardPrefab = "item_poker_card_2";
            cs.Cards = vo;
            cs.InitView();
        }
        else
        {
            List<string> link = new List<string>();
            // Three-of-a-kind fills slots 2 to 4, and the other effects fill 1 to 5. The loop
            // indexes link by card position, so a hand must not hold more cards than there are
            // listed slots, and each slot child must exist.
            if (effect == enB2CardEffect.enThree)
            {
                link.Add("item_poker_card_2");
                link.Add("item_poker_card_3");
                link.Add("item_poker_card_4");
            }
            else
            {
                link.Add("item_poker_card_1");
                link.Add("item_poker_card_2");
                link.Add("item_poker_card_3");
                link.Add("item_poker_card_4");
                link.Add("item_poker_card_5");
            }

            for (int i = 0; i < cardlist.Count; ++i)
            {
                var node = go.transform.Get<Transform>(link[i]);
                var cardItem = node.gameObject.AddComponent<CardItemView>();
                cardItem.CardVo = cardlist[i];
                cardItem.InitCardView();
            }
        }
    }

    /// <summary>
    /// Classifies the hand itself, then defers to the rule-based Sort.
    /// </summary>
    public static List<CardVo> Sort(CardListVo cardListVo)
    {
        B2CardSuit suit = B2RuleUtil.GetCardSuit(cardListVo);
        return Sort(suit, cardListVo.GetCards());
    }

    public static List<CardVo> Sort(List<CardVo> cardlist)
    {
        // Wraps the list in a CardListVo only to classify it; the same list is then reordered.
        B2CardSuit suit = B2RuleUtil.GetCardSuit(new CardListVo(cardlist));
        return Sort(suit, cardlist);
    }

    /// <summary>
    /// Single and unlisted rules return the list untouched. Pair, Three and both straights sort the
    /// given list in place and return it. Gourd and FourWithSingle return a different list with the
    /// grouped cards first.
    /// </summary>
    public static List<CardVo> Sort(B2CardSuit suit, List<CardVo> cardlist)
    {
        switch (suit.Rule)
        {
            case enB2Rule.Single:
                //单牌
                break;
            case enB2Rule.Pair:
                //对牌
                {
                    cardlist.Sort(CardRule.SortOrder);
                } break;

            case enB2Rule.Three:
                //三条
                {
                    cardlist.Sort(CardRule.SortOrder);
                } break;

            case enB2Rule.Straight:
                //顺子
                {
                    cardlist.Sort( (CardVo lhm, CardVo rhm) =>
                    {
                        // When the hand's compare card is an Ace, each Ace's rank value is raised
                        // by 50 so Aces sort after the other cards. Otherwise the cards are
                        // ordered by plain ascending rank value.
                        if (suit.CompareCard.Num == enCardNum.enA)
                        {
                            int lval = (int)lhm.Num;
                            if(lhm.Num == enCardNum.enA)
                            {
                                lval += 50;
                            }

                            int rval = (int)rhm.Num;
                            if(rhm.Num == enCardNum.enA)
                            {
                                rval += 50;
                            }

                            return lval - rval;
                        }

                        return (int)lhm.Num - (int)rhm.Num;
                    });
                } break;

            case enB2Rule.Gourd:
                //葫芦
                {
                    // Works on a copy and reassigns cardlist, so the caller's list is not
                    // reordered here. The triple, sorted, becomes the result, and whatever
                    // RemoveCards leaves in the copy is appended; K,8,K,8,8 becomes 8,8,8 followed
                    // by the two Ks.
                    List<CardVo> NotIn3 = new List<CardVo>(cardlist);
                    Dictionary<enCardNum, List<CardVo>> numDict = CardUtil.GetCardNumDict(NotIn3);
                    foreach (var item in numDict)
                    {
                        if (item.Value.Count == 3)
                        {
                            item.Value.Sort(CardRule.SortOrder);

                            cardlist = item.Value;
                            CardUtil.RemoveCards(NotIn3, item.Value);
                            CardUtil.AddCards(cardlist, NotIn3);
                        }
                    }

                } break;
            case enB2Rule.FourWithSingle:
                //铁支
                {
                    // Uses the same scheme as the full house with a group of four: the quad comes
                    // first and the remaining single last.
                    List<CardVo> NotIn4 = new List<CardVo>(cardlist);
                    var numDict = CardUtil.GetCardNumDict(NotIn4);
                    foreach (var item in numDict)
                    {
                        if (item.Value.Count == 4)
                        {
                            item.Value.Sort(CardRule.SortOrder);

                            cardlist = item.Value;
                            CardUtil.RemoveCards(NotIn4, item.Value);
                            CardUtil.AddCards(cardlist, NotIn4);
                        }
                    }
                } break;

            case enB2Rule.StraightFlush:
                //同花顺
                {
                    cardlist.Sort((CardVo lhm, CardVo rhm) =>
                    {
                        if (suit.CompareCard.Num == enCardNum.enA)
                        {
                            int lval = (int)lhm.Num;
                            if (lhm.Num == enCardNum.enA)
                            {
                                lval += 50;
                            }

                            int rval = (int)rhm.Num;
                            if (rhm.Num == enCardNum.enA)
                            {
                                rval += 50;
                            }

                            return lval - rval;
                        }

                        return (int)lhm.Num - (int)rhm.Num;
                    });
                } break;
            default:
                break;
        }

        return cardlist;
    }

    /// <summary>
    /// Makes dest cover src by copying its world position and sizeDelta. A null src collapses dest
    /// to zero size, and a null dest does nothing. Both objects need a RectTransform.
    /// </summary>
    public static void AdaptiveRect(Transform dest, Transform src)
    {
        if(dest == null)
        {
            return;
        }

        var rectTransform = dest.GetComponent<RectTransform>();
        if (src == null)
        {
            rectTransform.sizeDelta = new Vector2(0, 0);
            return;
        }

        rectTransform.position = src.position;
        var srcRectTransform = src.GetComponent<RectTransform>();
        rectTransform.sizeDelta = srcRectTransform.sizeDelta;
    }

    /// <summary>
    /// The button is shown only when there is at least one tip card; null or empty input hides it.
    /// </summary>
    public static void SetActiveTipsCtrlBtnState(CardListVo cards, Transform btn)
    {
        if(btn == null)
        {
            return;
        }

        if (cards == null || cards.Empty())
        {
            SetActiveTipsCtrlBtnState(false, btn);
            return;
        }

        SetActiveTipsCtrlBtnState(true, btn);
    }

    public static void SetActiveTipsCtrlBtnState(bool state, Transform cardTips)
    {
        if (cardTips == null)
        {
            return;
        }

        cardTips.gameObject.SetActive(state);
    }

    /// <summary>
    /// Counts the 2s left in the player's hand and shows that count with a multiplier of count
    /// times two, so 3 twos shows x6. With no 2s the text is cleared.
    /// </summary>
    public static void HaveBig2(Text resultCards, AllMovePlayer player)
    {
        int count = Get2Count(player);
        if(count > 0)
        {
            string content = string.Format("{0}張老二未出 x{1} 倍", count, count * 2);
            resultCards.text = content;
        }else
        {
            resultCards.text = string.Empty;
        }
        
    }

    /// <summary>
    /// Negative amounts get no added sign and turn red. Zero shows a literal 0, positive amounts
    /// get a leading +, and both of those are green.
    /// </summary>
    public static void SetResultCoin(Text resultCoin, int coinChange)
    {
        string valString = coinChange.CoinFormatString();

        if (coinChange < 0)
        {
            resultCoin.text = string.Format("{0}", valString);
            resultCoin.color = Color.red;
        }else if(coinChange == 0)
        {
            resultCoin.text = "0";
            resultCoin.color = Color.green;
        }
        else
        {
            resultCoin.text = string.Format("+{0}", valString);
            resultCoin.color = Color.green;
        }
    }
    private  static int Get2Count(AllMovePlayer player)
    {
        int count = 0;

        // Converts the message cards with B2TableProxy.Msg2Card before checking their ranks.
        var cards = B2TableProxy.Msg2Card(player.cards);
        foreach(var item in cards)
        {
            if(item.Num == enCardNum.en2)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Returns true only for the exact lowercase string "win", and player.result must not be null.
    /// </summary>
    public static bool IsWin(AllMovePlayer player)
    {
        if (player.result.result == "win")
        {
            return true;
        }else
        {
            return false;
        }
    }

    public static string GetGiftName(int id)
    {
        return NativeCache.Instance.GetGiftName(id);
    }

    public static string GetGiftIcon(int id)
    {
        return NativeCache.Instance.GetGiftIcon(id);
    }

    /// <summary>
    /// Maps the server state string, with "end" becoming RoundEnd. A null, unrecognised or
    /// differently cased string gives None.
    /// </summary>
    public static enTableState GetTabelState(string state)
    {
        var ret = enTableState.None;
        switch (state)
        {
            case "waiting":
                ret = enTableState.Waiting;
                break;
            case "playing":
                ret = enTableState.Playing;
                break;
            case "request_move":
                ret = enTableState.RequestMove;
                break;
            case "end":
                ret = enTableState.RoundEnd;
                break;
        }

        return ret;
    }
}

/// <summary>
/// One seat: its server id and where it appears on screen.
/// </summary>
public class SiteInfo
{
    public int id { get; set; }
    public enTableSite site { get; set; }
}

/// <summary>
/// The constructor allocates all four SiteInfo objects so GetPlayerSite can assign their properties
/// directly.
/// </summary>
public class PlayerSite
{
    public PlayerSite()
    {
        me = new SiteInfo();
        next = new SiteInfo();
        face = new SiteInfo();
        front = new SiteInfo();
    }

    public SiteInfo me { get; set; }
    public SiteInfo next { get; set; }
    public SiteInfo face { get; set; }
    public SiteInfo front { get; set; }
}
