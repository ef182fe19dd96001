using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StubPlayer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The single game against the AI (SingleGame behind the game socket) played on the table's own
// buttons, and the rule and AI branches it rests on (B2AIUtil over a four-seat table).
public class SingleGameTests
{
    const string TableView = "TableRoot/Canvas/B2TableView/";
    const string MeView = TableView + "go_me/UIGameMe/";
    const string RoundResult = "UIRoot/NormalRoot/UIRountReslut";
    const string AllResult = "UIRoot/NormalRoot/UIAllResult";

    [Fact]
    public void AGameIsPlayedOnTheTablesButtonsAndTheResultsLeadBackToTheHall()
    {
        TestGame.Hall();
        // Started as the player's --single option does; the game is made the third of the four, so
        // that the fourth's end leads on to the all-result screen.
        SingleGame.Instance.InitSingleGame();
        typeof(SingleGame).GetField("m_curGameIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SingleGame.Instance, 3);
        AppFacade.Instance.SendNotification("command_close_hall");
        SceneUtil.ReplaceScene("B2Game");

        TestGame.Until(() => Hand().Count == 13 && MgrHelper.TabelMgr.State == enTableState.Playing);
        Assert.Equal("3/4", TestGame.Text(TableView + "txt_progress"));

        B2TableManager table = MgrHelper.TabelMgr;
        bool refused = false, passed = false, hinted = false;
        float end = Time.realtimeSinceStartup + 150;
        while (Driver.Find(RoundResult) == null)
        {
            Assert.True(Time.realtimeSinceStartup < end, Driver.Tree());
            if (Driver.Find(MeView + "game_clock") == null)
            {
                Driver.Wait(0.05f);
                continue;
            }

            List<string> hand = Hand();
            bool following = Interactable("btn_pass");
            if (hand.Contains("card_clubs_3"))
            {
                // The opening play must hold 3♣: with another number beside it Play stays disabled.
                string other = hand.First(c => Number(c) != "3");
                ClickCard("card_clubs_3");
                ClickCard(other);
                Assert.False(Interactable("btn_play"));
                ClickCard(other);
                PlaySelected();
                refused = true;
                continue;
            }
            if (!refused)
            {
                string second = hand.First(c => Number(c) != Number(hand[0]));
                ClickCard(hand[0]);
                ClickCard(second);
                Assert.False(Interactable("btn_play"));
                ClickCard(hand[0]);
                ClickCard(second);
                refused = true;
            }
            if (following && !passed)
            {
                Assert.True(Driver.Click(MeView + "btn_pass"));
                TestGame.Until(() => Driver.Find(MeView + "play_me/eff_pass") != null);
                passed = true;
            }
            else
            {
                // Hint selects a play that beats the table's, or passes when there is none.
                hinted |= following;
                Assert.True(Driver.Click(MeView + "btn_hint"));
                if (Interactable("btn_play"))
                {
                    PlaySelected();
                }
            }
            TestGame.Until(() => Driver.Find(MeView + "game_clock") == null || Driver.Find(RoundResult) != null);
        }
        Assert.True(refused && passed && hinted, "refused " + refused + ", passed " + passed + ", hinted " + hinted);
        // The 3♣ holder opened, every AI seat answered, and the game ended with an empty hand.
        List<PlayerCardsLog> log = table.GetCardsStatisticsMgr().GetLog();
        Assert.Contains(log[0].Cards.GetCards(), c => c.Num == enCardNum.en3 && c.Color == enCardColor.Clubs);
        foreach (enTableSite seat in new[] { enTableSite.Next, enTableSite.Face, enTableSite.Front })
        {
            Assert.Contains(log, l => l.Player.Site == seat);
        }
        Assert.Contains(table.m_players, p => p.GetHandCardCount() == 0);

        // Its result screen leads on to the last game, played with Hint; there every seat that still
        // holds cards shows how many, the first game's winner too.
        string[] seats = { "me", "2", "3", "4" };
        enTableSite[] sites = { enTableSite.Me, enTableSite.Next, enTableSite.Face, enTableSite.Front };
        int[] total = seats.Select(Settlement).ToArray();
        TestGame.Until(() => Driver.Find(RoundResult) == null && Hand().Count == 13, 40);
        Assert.Equal("4/4", TestGame.Text(TableView + "txt_progress"));
        TestGame.Until(() =>
        {
            if (Driver.Find(MeView + "game_clock") != null)
            {
                Driver.Click(MeView + "btn_hint");
                if (!Driver.Click(MeView + "btn_play")) Driver.Click(MeView + "btn_pass");
            }
            return Driver.Find(RoundResult) != null;
        }, 150);
        for (int i = 0; i < seats.Length; i++)
        {
            int left = table.GetPlayer(sites[i]).GetHandCardCount();
            if (left > 0) Assert.Equal("剩餘 " + left + " 張", TestGame.Text(RoundResult + "/play_settlement_" + seats[i] + "/txt_not_out"));
            total[i] += Settlement(seats[i]);
        }

        // The last game's result opens the all-result screen, whose leave goes back to the hall.
        TestGame.Until(() => Interactable(RoundResult + "/img_bg_mask", ""));
        Driver.Wait(0.5f);
        Assert.True(Driver.Click(RoundResult + "/img_bg_mask"));
        TestGame.Until(() => Driver.Find(AllResult + "/btn_leave") != null);
        // Each seat's total is the sum of its round results.
        Assert.Equal(total, seats.Select(s => Coin(TestGame.Text(AllResult + "/sett_" + s + "/txt_sett_num"))));
        Driver.Wait(0.5f);
        Assert.True(Driver.Click(AllResult + "/btn_leave"));
        TestGame.Until(() => SceneManager.GetActiveScene().name == "Hall" && Driver.Find("UIRoot/FixedRoot/UIMain") != null);
        Assert.False(SingleGame.Instance.IsSingleGame);
        TestGame.Until(() => AppFacade.Instance.RetrieveMediator(B2TableMediator.NAME) == null);
        TestGame.Hall();
    }

    // A four-seat table (Me with these cards, Next, Face, Front with counts), the rule and the AI
    // installed over it as a game start does.
    static B2TableManager Table(string mine, int nextCount = 13)
    {
        List<CardVo> cards = CardRuleTests.Cards(mine);
        var table = new B2TableManager();
        table.StartGame();
        foreach (enTableSite site in new[] { enTableSite.Me, enTableSite.Next, enTableSite.Face, enTableSite.Front })
        {
            var player = new Player { Site = site };
            if (site == enTableSite.Me) player.InitHandCards(cards);
            else player.InitHandCards(site == enTableSite.Next ? nextCount : 13);
            table.m_players.Add(player);
        }
        return table;
    }

    static string Play(CardListVo cards)
    {
        if (cards == null) return null;
        var list = new List<CardVo>(cards.GetCards());
        list.Sort(CardRule.SortOrder);
        return string.Join(" ", list.Select(c => c.ToString()));
    }

    static string Play(string text)
    {
        return Play(Cards(text));
    }

    static CardListVo Cards(string text)
    {
        return new CardListVo(CardRuleTests.Cards(text));
    }

    [Fact]
    public void TheFirstMoveOfAGameHoldsTheThreeOfClubs()
    {
        B2TableManager table = Table("3C 3S 4D 8H KC 2D");
        Player me = table.GetPlayer(enTableSite.Me);
        Assert.Equal(Play("3C 3S"), Play(AIUtil.GetBestCardSuit(me, me.HandCard, null, null, true)));
        List<CardListVo> hints = B2AIUtil.GetAllTipsCardSuitByCard(me, me.HandCard, null, null);
        Assert.Equal(new[] { Play("3C"), Play("3C 3S") }, hints.Select(Play));
        // The table's check for Play, with nobody having played yet.
        Assert.False(CardRule.IsValidCards(me, CardRuleTests.Cards("4D"), null, null).Valid);
        Assert.True(CardRule.IsValidCards(me, CardRuleTests.Cards("3C"), null, null).Valid);
    }

    [Fact]
    public void ANewRoundIsLedLowOrWithoutASingleWhenTheNextSeatHoldsOneCard()
    {
        Player me = Table("3D 4H 9C KS 7C 7D").GetPlayer(enTableSite.Me);
        CardListVo mine = Cards("2S");
        Assert.Equal(Play("3D"), Play(AIUtil.GetBestCardSuit(me, me.HandCard, me, mine, true)));
        Assert.True(CardRule.IsValidCards(me, CardRuleTests.Cards("3D"), me, mine).Valid);

        // The next seat holds one card: a pair rather than a single, else the highest single.
        me = Table("3D 4H 9C KS 7C 7D", 1).GetPlayer(enTableSite.Me);
        Assert.Equal(Play("7C 7D"), Play(AIUtil.GetBestCardSuit(me, me.HandCard, me, mine, true)));
        me = Table("3D 4H 9C KS", 1).GetPlayer(enTableSite.Me);
        Assert.Equal(Play("KS"), Play(AIUtil.GetBestCardSuit(me, me.HandCard, me, mine, true)));
    }

    [Fact]
    public void LeadingANewRoundTheHintAlsoOffersFourOfAKind()
    {
        Player me = Table("3C 3D 5C 5D 5H 5S 8H 9S 10D JC QH KD 2S").GetPlayer(enTableSite.Me);
        CardListVo mine = Cards("4C");
        List<string> hints = B2AIUtil.GetAllTipsCardSuitByCard(me, me.HandCard, me, mine).Select(Play).ToList();
        List<string> fours = B2AIUtil.GetAllTipsCardSuit(enB2Rule.FourWithSingle, me, me.HandCard, me, mine).Select(Play).ToList();
        Assert.Equal(9, fours.Count);
        Assert.Subset(new HashSet<string>(hints), new HashSet<string>(fours));
        Assert.Equal(35, hints.Count);
    }

    [Fact]
    public void AFollowMustBeatTheLastPlayElseItPasses()
    {
        B2TableManager table = Table("3D 5H 9C 9S AC AD 4S");
        Player me = table.GetPlayer(enTableSite.Me);
        Player next = table.GetPlayer(enTableSite.Next);
        CardListVo kings = Cards("KC KD");
        Assert.True(AIUtil.HasCardsSuit(me, me.HandCard, next, kings));
        Assert.Equal(Play("AC AD"), Play(AIUtil.GetBestCardSuit(me, me.HandCard, next, kings, false)));
        Assert.Equal(new[] { Play("AC AD") }, B2AIUtil.GetAllTipsCardSuitByCard(me, me.HandCard, next, kings).Select(Play));
        Assert.False(CardRule.IsValidCards(me, CardRuleTests.Cards("9C 9S"), next, kings).Valid);

        CardListVo aces = Cards("AH AS");
        Assert.False(AIUtil.HasCardsSuit(me, me.HandCard, next, aces));
        Assert.Null(AIUtil.GetBestCardSuit(me, me.HandCard, next, aces, true));
        Assert.Empty(B2AIUtil.GetAllTipsCardSuitByCard(me, me.HandCard, next, aces));
    }

    [Fact]
    public void BombsBeatOtherHandsAndOnlyAHigherBombBeatsABomb()
    {
        B2TableManager table = Table("3D 7C 7D 7H 7S 9H 10H JH QH KH 4C");
        Player me = table.GetPlayer(enTableSite.Me);
        Player next = table.GetPlayer(enTableSite.Next);
        string flush = Play("9H 10H JH QH KH");

        // Over the highest single: the four sevens with each kicker, and the straight flush.
        CardListVo two = Cards("2S");
        Assert.True(AIUtil.HasCardsSuit(me, me.HandCard, next, two));
        List<string> hints = B2AIUtil.GetAllTipsCardSuitByCard(me, me.HandCard, next, two).Select(Play).ToList();
        Assert.Equal(8, hints.Count);
        Assert.Equal(flush, hints.Last());
        Assert.Equal(Play("7C 7D 7H 7S 3D"), Play(AIUtil.GetBestCardSuit(me, me.HandCard, next, two, false)));

        // Over four sixes the sevens still count; over four eights only the straight flush does.
        Assert.Equal(hints, B2AIUtil.GetAllTipsCardSuitByCard(me, me.HandCard, next, Cards("6C 6D 6H 6S 3C")).Select(Play));
        Assert.Equal(new[] { flush }, B2AIUtil.GetAllTipsCardSuitByCard(me, me.HandCard, next, Cards("8C 8D 8H 8S 3C")).Select(Play));
        Assert.False(AIUtil.HasCardsSuit(me, me.HandCard, next, Cards("2S 3S 4S 5S 6S")));
    }

    static List<string> Hand()
    {
        var names = new List<string>();
        GameObject hand = Driver.Find(MeView + "hand_cards");
        if (hand == null) return names;
        for (int i = 0; i < hand.transform.childCount; i++)
        {
            GameObject card = hand.transform.GetChild(i).gameObject;
            if (card != null && card.activeInHierarchy) names.Add(card.name);
        }
        return names;
    }

    // A seat's coins on the round-result screen.
    static int Settlement(string seat)
    {
        return Coin(TestGame.Text(RoundResult + "/play_settlement_" + seat + "/txt_settlement_num"));
    }

    static int Coin(string text)
    {
        return int.Parse(text.Replace(",", ""));
    }

    static string Number(string card)
    {
        return card.Substring(card.LastIndexOf('_') + 1);
    }

    static bool Interactable(string button, string under = MeView)
    {
        GameObject go = Driver.Find(under + button);
        return go != null && go.GetComponent<Button>().IsInteractable();
    }

    static void ClickCard(string card)
    {
        Assert.True(Driver.Click(MeView + "hand_cards/" + card + "/btn_select"));
    }

    // Plays the selected cards; the table then shows them in the own play area.
    static void PlaySelected()
    {
        List<string> hand = Hand();
        List<CardVo> selected = hand.Select(c => Driver.Find(MeView + "hand_cards/" + c).GetComponent<HandCardItemView>())
            .Where(v => v.Select).Select(v => v.CardVo).ToList();
        Assert.NotEmpty(selected);
        Assert.True(Driver.Click(MeView + "btn_play"));
        TestGame.Until(() => MgrHelper.TabelMgr.FrontPlayer == MgrHelper.TabelMgr.GetPlayer(enTableSite.Me)
            && Play(new CardListVo(Shown(Driver.Find(MeView + "play_me").transform))) == Play(new CardListVo(selected))
            && Hand().Count == hand.Count - selected.Count);
    }

    // The cards shown below an object.
    static List<CardVo> Shown(Transform parent)
    {
        var cards = new List<CardVo>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            CardItemView card = child.GetComponents(typeof(CardItemView)).OfType<CardItemView>().FirstOrDefault();
            if (card != null) cards.Add(card.CardVo);
            cards.AddRange(Shown(child));
        }
        return cards;
    }
}
