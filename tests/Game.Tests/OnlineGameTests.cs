using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using StubPlayer;
using StubServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestGame;

// The online game from the hall's buttons against the stand-in server: zones, quick play, matching,
// a table played to its end, and the table's tools.
public class OnlineGameTests
{
    const string Hall = "UIRoot/FixedRoot/UIMain/";
    const string Zones = "UIRoot/PopupRoot/UISelectGame/";
    const string Matching = "UIRoot/PopupRoot/UIStartGame";
    const string TableView = "TableRoot/Canvas/B2TableView/";
    const string MeView = TableView + "go_me/UIGameMe/";
    const string RoundResult = "UIRoot/NormalRoot/UIRountReslut";
    const string AllResult = "UIRoot/NormalRoot/UIAllResult";

    static T Locked<T>(Func<ServerState, T> read)
    {
        lock (State) return read(State);
    }

    // A one-game table whose other seats move quickly; the state's settings come back afterwards.
    sealed class ShortTable : IDisposable
    {
        readonly int m_games = State.TableGames;
        readonly double m_think = State.SeatThinkSeconds;
        readonly double m_step = State.MatchStepSeconds;

        public ShortTable(double matchStep = 0.2)
        {
            lock (State)
            {
                State.TableGames = 1;
                State.SeatThinkSeconds = 0.1;
                State.MatchStepSeconds = matchStep;
            }
        }

        public void Dispose()
        {
            lock (State)
            {
                State.TableGames = m_games;
                State.SeatThinkSeconds = m_think;
                State.MatchStepSeconds = m_step;
            }
        }
    }

    static bool MyTurn()
    {
        return Driver.Find(MeView + "game_clock") != null && Locked(s => s.Table != null && s.Table.Turn == s.Table.UserSeat);
    }

    static void ReachTable()
    {
        TestGame.Until(() => SceneManager.GetActiveScene().name == "B2Game" && Locked(s => s.Table != null && s.Table.InGame)
            && Driver.Find(MeView + "hand_cards") != null && Driver.Find(MeView + "hand_cards").transform.childCount == 13, 30);
    }

    // Plays the user's turns with Hint and Play until the game's result shows.
    static void PlayToTheResult()
    {
        TestGame.Until(() =>
        {
            if (MyTurn())
            {
                Driver.Click(MeView + "btn_hint");
                Driver.Click(MeView + "btn_play");
            }
            return Driver.Find(RoundResult) != null;
        }, 120);
    }

    // The last game's result, the all-result screen and its leave back to the hall.
    static void LeaveThroughTheResults()
    {
        TestGame.Until(() =>
        {
            Driver.Click(RoundResult + "/img_bg_mask");
            return Driver.Find(AllResult + "/btn_leave") != null;
        });
        Driver.Wait(0.5f);
        Assert.True(Driver.Click(AllResult + "/btn_leave"));
        TestGame.Hall();
    }

    static int ZoneBet(int zone)
    {
        return (int)State.Cfg("Game", "zone_list", "zone_" + zone, "bet");
    }

    static bool Fits(int zone, int coin)
    {
        JToken z = State.Cfg("Game", "zone_list", "zone_" + zone);
        return coin >= (int)z["min_coin"] && ((int)z["max_coin"] <= 0 || coin <= (int)z["max_coin"]);
    }

    [Fact]
    public void QuickPlayMatchesAndATableIsPlayedToTheEndWithTheCoinsChanged()
    {
        TestGame.Hall();
        using (new ShortTable())
        {
            int coin = State.Player.coin;
            // Quick play takes the first zone the coins fit, the peak first.
            int zone = new[] { 3, 2, 1 }.First(z => Fits(z, coin));
            Assert.True(Driver.Click(Hall + "btn_start/btn_func"));
            TestGame.Until(() => Driver.Find(Matching) != null);
            ReachTable();
            Assert.Equal(zone, State.Table.Zone);
            Assert.Equal(ZoneBet(zone).ToString(), TestGame.Text(TableView + "txt_odds"));
            Assert.Equal("1/1", TestGame.Text(TableView + "txt_progress"));

            PlayToTheResult();
            Table table = State.Table;
            Assert.True(table.Over);
            Assert.Contains(Enumerable.Range(1, 4), seat => table.Hands[seat].Count == 0);
            int won = table.AccCoin[table.UserSeat];
            Assert.NotEqual(0, won);
            Assert.Equal(coin + won, State.Player.coin);

            LeaveThroughTheResults();
            TestGame.Until(() => TestGame.Text(Hall + "txt_top_coin") == State.Player.coin.ToString());
        }
    }

    [Fact]
    public void AZoneIsOfferedByTheCoinsAndLeavingItsQueueClosesTheMatching()
    {
        TestGame.Hall();
        using (new ShortTable(1.5))
        {
            int coin = State.Player.coin;
            Assert.True(Driver.Click(Hall + "btn_coures/btn_func"));
            TestGame.Until(() => Driver.Find(Zones + "vs_peak/btn_join") != null);
            string[] panels = { null, "vs_free", "vs_master", "vs_peak" };
            for (int zone = 1; zone <= 3; zone++)
            {
                Assert.Equal(Fits(zone, coin), Driver.Find(Zones + panels[zone] + "/btn_join").GetComponent<Button>().interactable);
            }

            int pick = Fits(1, coin) ? 1 : 2;
            Assert.True(Driver.Click(Zones + panels[pick] + "/btn_join"));
            TestGame.Until(() => Locked(s => s.Table != null && s.Table.Matching) && Driver.Find(Matching) != null);
            Assert.Contains(ZoneBet(pick).ToString(), TestGame.Text(Matching + "/txt_coin"));
            Assert.Equal(pick, State.Table.Zone);

            Assert.True(Driver.Click(Matching + "/btn_leave"));
            TestGame.Until(() => Locked(s => s.Table == null) && Driver.Find(Matching) == null);
            // No room follows: the hall stays.
            Driver.Wait(2.5f);
            Assert.Equal("Hall", SceneManager.GetActiveScene().name);
            Assert.Null(State.Table);
            Assert.True(Driver.Click(Zones + "btn_close"));
            TestGame.Until(() => Driver.Find(Zones) == null);
        }
    }

    [Fact]
    public void TheTablesToolsWork()
    {
        TestGame.Hall();
        Buff buff = State.Player.buff;
        int countCard = buff.countCard, historyRecord = buff.historyRecord;
        using (new ShortTable())
        {
            try
            {
                lock (State)
                {
                    buff.countCard = buff.historyRecord = ServerState.Now() + 3600;
                }
                Assert.True(Driver.Click(Hall + "btn_start/btn_func"));
                ReachTable();
                TestGame.Until(MyTurn);
                Table table = State.Table;
                int me = table.UserSeat;

                // History: every move of the game, mine and the others'.
                Assert.True(Driver.Click(TableView + "btn_record"));
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIFunctionHistory") != null);
                Transform log = Driver.Find("UIRoot/PopupRoot/UIFunctionHistory/content").transform;
                string[] expected = Locked(s => table.History.Select(m => m.Seat == me ? "item_log_me(Clone)" : "item_log_other(Clone)").ToArray());
                Assert.Equal(expected, Enumerable.Range(0, log.childCount).Select(i => log.GetChild(i)).Where(t => t.gameObject.activeSelf).Select(t => t.name));
                Assert.True(Driver.Click(TableView + "btn_record"));
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIFunctionHistory") == null);

                // Card record: the cards the others still hold, not those played or in my hand.
                Assert.True(Driver.Click(TableView + "btn_count"));
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIFunctionRecord") != null);
                string[] nums = { null, "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
                string[] suits = { null, "clubs", "diamonds", "hearts", "spades" };
                Func<Card, bool> shown = c => Driver.Find("UIRoot/PopupRoot/UIFunctionRecord/item_" + nums[c.rank] + "/" + suits[c.suit]) != null;
                lock (State)
                {
                    Assert.All(Enumerable.Range(1, 4).Where(seat => seat != me).SelectMany(seat => table.Hands[seat]), c => Assert.True(shown(c)));
                    Assert.All(table.Hands[me], c => Assert.False(shown(c)));
                    Assert.All(table.History.SelectMany(m => m.Cards), c => Assert.False(shown(c)));
                }
                Assert.True(Driver.Click(TableView + "btn_count"));
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIFunctionRecord") == null);

                // A sticker: mine shows at my seat; another player's reaches the table as sendSticker_s.
                Assert.True(Driver.Click(TableView + "bnt_sticker"));
                TestGame.Until(() => Driver.Find("UIRoot/PopMsgRoot/UIShowSticker/sticker_content/item_btn_sticker/bnt_sticker") != null);
                Assert.True(Driver.Click("UIRoot/PopMsgRoot/UIShowSticker/sticker_content/item_btn_sticker/bnt_sticker"));
                TestGame.Until(() => Driver.Find(TableView + "mask_bg_me") != null && Locked(s => table.LastSticker > 0));
                int next = me % 4 + 1;
                TestGame.Server.Push("sendSticker_s", "{\"player\":" + next + ",\"stickerId\":2,\"stickerLevel\":1,\"type\":3}");
                TestGame.Until(() => Driver.Find(TableView + "mask_bg_next") != null);

                // A gift to the next player: the coins go, and sendGift_s shows it on the table.
                int coin = State.Player.coin;
                Assert.True(Driver.Click(TableView + "go_next/UIGameNext/btn_info"));
                TestGame.Until(() => Driver.Find("UIRoot/PopMsgRoot/UIGiveGift/sv_gift/item_give_gift/btn_gift") != null);
                Assert.Equal(table.Profiles[next].name, TestGame.Text("UIRoot/PopMsgRoot/UIGiveGift/txt_name"));
                Assert.True(Driver.Click("UIRoot/PopMsgRoot/UIGiveGift/sv_gift/item_give_gift/btn_gift"));
                TestGame.Until(() => Driver.Find(TableView + "go_gift").transform.childCount > 0);
                Assert.Equal(coin - (int)State.Cfg("Gift", "list", "gift_1", "coin"), State.Player.coin);
                Assert.Null(Driver.Find("UIRoot/PopMsgRoot/UIGiveGift"));

                // Settings open from the table and close.
                Assert.True(Driver.Click(TableView + "content_setting/btn_setting"));
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UISetting/btn_close") != null);
                Assert.False(Driver.Find("UIRoot/PopupRoot/UISetting/btn_redeem").GetComponent<Button>().interactable);
                Assert.False(Driver.Find("UIRoot/PopupRoot/UISetting/btn_google").GetComponent<Button>().interactable);
                Driver.Wait(0.3f);
                Assert.True(Driver.Click("UIRoot/PopupRoot/UISetting/btn_close"));
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UISetting") == null);

                // Auto-play: the table moves for me long before my time runs out.
                Assert.True(Driver.Click(TableView + "content_robot/btn_robot"));
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIAutoPlay") != null);
                int mine = Locked(s => table.History.Count(m => m.Seat == me));
                TestGame.Until(() => Locked(s => table.History.Count(m => m.Seat == me) > mine || !table.InGame), 8);
                Assert.True(Driver.Click("UIRoot/PopupRoot/UIAutoPlay"));
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIAutoPlay") == null);

                PlayToTheResult();
                LeaveThroughTheResults();
            }
            finally
            {
                lock (State)
                {
                    buff.countCard = countCard;
                    buff.historyRecord = historyRecord;
                }
            }
        }
    }

    [Fact]
    public void AfterARestartMidGameTheProgramRejoinsItsTableAndPlaysOn()
    {
        TestGame.Hall();
        Buff buff = State.Player.buff;
        int historyRecord = buff.historyRecord;
        using (new ShortTable())
        {
            try
            {
                lock (State)
                {
                    buff.historyRecord = ServerState.Now() + 3600;
                }
                Assert.True(Driver.Click(Hall + "btn_start/btn_func"));
                ReachTable();
                Table table = State.Table;
                int me = table.UserSeat;
                // A card of mine is played, then the program restarts; the table goes on without it.
                TestGame.Until(() =>
                {
                    if (MyTurn())
                    {
                        Driver.Click(MeView + "btn_hint");
                        Driver.Click(MeView + "btn_play");
                    }
                    return Locked(s => table.Hands[me].Count < 13);
                }, 60);
                // The program restarts.
                MgrHelper.GameMgr.RestartGame();
                TestGame.Until(() => SceneManager.GetActiveScene().name == "Loading");

                // Back at the table, not the hall: my remaining cards and the game's moves.
                TestGame.Until(() => SceneManager.GetActiveScene().name == "B2Game" && MyTurn()
                    && Driver.Find(MeView + "hand_cards").transform.childCount == Locked(s => table.Hands[me].Count), 60);
                string[] suits = { null, "clubs", "diamonds", "hearts", "spades" };
                string[] nums = { null, "a", "2", "3", "4", "5", "6", "7", "8", "9", "10", "j", "q", "k" };
                Transform hand = Driver.Find(MeView + "hand_cards").transform;
                Assert.Equal(Locked(s => table.Hands[me].Select(c => "card_" + suits[c.suit] + "_" + nums[c.rank]).OrderBy(n => n).ToArray()),
                    Enumerable.Range(0, hand.childCount).Select(i => hand.GetChild(i).name).OrderBy(n => n));
                Assert.True(Driver.Click(TableView + "btn_record"));
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIFunctionHistory") != null);
                Transform log = Driver.Find("UIRoot/PopupRoot/UIFunctionHistory/content").transform;
                Assert.Equal(Locked(s => table.History.Select(m => m.Seat == me ? "item_log_me(Clone)" : "item_log_other(Clone)").ToArray()),
                    Enumerable.Range(0, log.childCount).Select(i => log.GetChild(i)).Where(t => t.gameObject.activeSelf).Select(t => t.name));
                Assert.True(Driver.Click(TableView + "btn_record"));

                PlayToTheResult();
                LeaveThroughTheResults();
                // The table is over: a restart goes to the hall.
                MgrHelper.GameMgr.RestartGame();
                TestGame.Until(() => SceneManager.GetActiveScene().name == "Loading");
                TestGame.Hall();
            }
            finally
            {
                lock (State)
                {
                    buff.historyRecord = historyRecord;
                }
            }
        }
    }

    [Fact]
    public void AutoPlayStartsAfterMoreThanTwoUnansweredMoveRequests()
    {
        TestGame.Hall();
        JToken room = State.Cfg("Game", "room");
        JToken saved = room.DeepClone();
        System.Random random = State.Random;
        using (new ShortTable())
        {
            try
            {
                lock (State)
                {
                    room["move_timeout"] = room["follow_timeout"] = room["timeout_allowance"] = 1;
                    // A deal where my hand can answer my first move requests.
                    State.Random = new System.Random(1);
                }
                Assert.True(Driver.Click(Hall + "btn_start/btn_func"));
                ReachTable();
                // Nothing is clicked: the server moves for me when my time is out, until the table
                // turns auto-play on by itself.
                TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIAutoPlay") != null || Driver.Find(RoundResult) != null, 90);
                Assert.Null(Driver.Find(RoundResult));
                Assert.True(Driver.Click("UIRoot/PopupRoot/UIAutoPlay"));
                PlayToTheResult();
                LeaveThroughTheResults();
            }
            finally
            {
                lock (State)
                {
                    foreach (JProperty p in saved.Children<JProperty>()) room[p.Name] = p.Value;
                    State.Random = random;
                }
            }
        }
    }
}
