// Plain stand-in for the game's servers: matching (the match socket) and the table (the game socket).
// queue finds three seats the server plays and sends queueUpdate_s and queueComplete_s with the game
// host; playerJoin deals a game, then start_s and requestMove_s follow; each move goes out as moved_s,
// a game's end as allMoved_s with coins and exp. Pushes that must follow a reply are queued on the
// session (Session.Then); the table's timed work runs from a clock (Table.Due).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class Handlers
    {
        private const int WinExp = 20;
        private const int LoseExp = 5;
        private Timer m_tableClock;

        partial void RegisterGame()
        {
            m_tableClock = new Timer(_ => TableClock(), null, 50, 50);

            // ---- matching (the client's Lobby socket is the match server) ----
            On(Role.Match, "queue", (s, req) =>
            {
                int zone = Int(req, "zone");
                JToken cfg = S.Cfg("Game", "zone_list", "zone_" + zone);
                if (cfg == null) throw new ServerError("INVALID_PARAMS", "There is no zone " + zone + ".");
                int min = (int)cfg["min_coin"];
                int max = (int)cfg["max_coin"];
                if (S.Player.coin < min || (max > 0 && S.Player.coin > max))
                {
                    throw new ServerError("QUEUE_ERROR", "Your coins do not fit this zone.");
                }
                if (S.Table != null && S.Table.Matching) throw new ServerError("ALREADY_IN_QUEUE", "You are already matching.");

                var t = new Table { Zone = zone, Bet = (int)cfg["bet"], Games = S.TableGames, Matching = true, UserSeat = S.Random.Next(1, 5) };
                int k = 0;
                for (int seat = 1; seat <= 4; seat++) t.Profiles[seat] = seat == t.UserSeat ? S.Brief() : S.SeatPlayers[k++];
                S.Table = t;
                s.Then = () =>
                {
                    double step = S.MatchStepSeconds;
                    for (int found = 2; found <= 4; found++)
                    {
                        int n = found;
                        t.At(step * (found - 1), () => PushTo(s, "queueUpdate_s", new { matchPlayers = n }));
                    }
                    t.At(step * 4, () =>
                    {
                        t.Matching = false;
                        PushTo(s, "queueComplete_s", new { host = new { ip = "127.0.0.1", port = m_server.Port(Role.Game) } });
                    });
                };
                return new { };
            });

            // Leaving the queue: the answer, then the same action pushed (LobbyProxy listens for it).
            On(Role.Match, "queueExit", (s, req) =>
            {
                bool left = S.Table != null && S.Table.Matching;
                if (left)
                {
                    S.Table = null;
                    s.Then = () => PushTo(s, "queueExit", new { result = true });
                }
                return new { result = left };
            });

            // ---- the table ----
            On(Role.Game, "playerJoin", (s, req) =>
            {
                Table t = S.Table;
                if (t == null || t.Matching || t.Over || s.Uid != S.Player.uid) throw new ServerError("NOT_IN_GAME", "You are not at a table.");
                t.Game = s;
                if (t.InGame) return R(Status(t, false));
                t.NewGame(S.Random);
                t.Profiles[t.UserSeat] = S.Brief();
                s.Then = () =>
                {
                    PushTo(s, "start_s", new { });
                    RequestMove(t);
                };
                return R(Status(t, true));
            });

            On(Role.Game, "playerMove", (s, req) =>
            {
                Table t = Seated(s);
                JToken list = req != null && req.Type == JTokenType.Object ? req["cards"] : null;
                List<Card> cards = Str(req, "type") == "pass" ? null : list == null || list.Type != JTokenType.Array ? new List<Card>() : list.ToObject<List<Card>>();
                string why = t.Refuse(cards);
                if (why != null) throw new ServerError("INVALID_MOVE", why);
                s.Then = () =>
                {
                    if (t.Refuse(cards) == null) Move(t, cards);
                };
                return new { };
            });

            On(Role.Game, "playerSendSticker", (s, req) =>
            {
                Table t = Seated(s);
                int type = Int(req, "type");
                StickerRow sticker = S.Stickers.FirstOrDefault(r => r.stickerId == S.StickerSet);
                if (sticker == null || sticker.level <= 0 || type <= 0) throw new ServerError("INVALID_PARAMS", "No sticker is set.");
                int now = ServerState.Now();
                if (now - t.LastSticker < Room("sticker_cd", 5)) throw new ServerError("TOO_FREQUENT", "Wait a moment before the next sticker.");
                t.LastSticker = now;
                var push = new { player = t.UserSeat, stickerId = sticker.stickerId, stickerLevel = sticker.level, type = type };
                s.Then = () => PushTo(s, "sendSticker_s", push);
                return new { };
            });

            On(Role.Game, "playerSendGift", (s, req) =>
            {
                Table t = Seated(s);
                int to = Int(req, "to");
                int id = Int(req, "id");
                JToken gift = S.Cfg("Gift", "list", "gift_" + id);
                if (gift == null || to < 1 || to > 4 || to == t.UserSeat) throw new ServerError("INVALID_PARAMS", "No such gift or player.");
                int coin = (int)gift["coin"];
                int point = (int)gift["gift_point"];
                if (S.Player.coin < coin) throw new ServerError("NOT_ENOUGH_COIN", "Not enough coins.");
                int now = ServerState.Now();
                if (now - t.LastGift < Room("gift_cd", 10)) throw new ServerError("TOO_FREQUENT", "Wait a moment before the next gift.");
                t.LastGift = now;
                S.Player.coin -= coin;
                t.Profiles[t.UserSeat] = S.Brief();
                t.Profiles[to].giftPoint += point;
                var push = new { fromPlayer = t.UserSeat, toPlayer = to, giftId = id, coin = coin, giftPoint = point };
                s.Then = () => PushTo(s, "sendGift_s", push);
                return R(new { to = to, giftId = id, coin = coin, giftPoint = point });
            });
        }

        private void TableClock()
        {
            try
            {
                lock (S)
                {
                    if (S.Table != null) S.Table.RunDue();
                }
            }
            catch (Exception e)
            {
                m_server.Write("table clock failed: {0}", e);
            }
        }

        private Table Seated(Session s)
        {
            Table t = S.Table;
            if (t == null || t.Game != s) throw new ServerError("NOT_IN_GAME", "You are not at a table.");
            return t;
        }

        private int Room(string key, int fallback)
        {
            JToken v = S.Cfg("Game", "room", key);
            return v == null ? fallback : (int)v;
        }

        private void PushTo(Session s, string action, object payload)
        {
            if (s == null) return;
            string json = JsonConvert.SerializeObject(payload);
            foreach (var c in m_server.Connections())
            {
                if (c.Session == s) c.Send(m_server.Frame(action, "", json));
            }
            m_server.Write("{0} push {1} {2}", s.Role, action, json);
        }

        /// <summary>Asks the seat to move for its move; the server plays its seats after a pause and
        /// moves for the user when the time is out (the lowest card on a lead, else a pass).</summary>
        private void RequestMove(Table t)
        {
            int wait = Room(t.Leading ? "move_timeout" : "follow_timeout", 15) + (t.First ? 4 : 0);
            t.Timeout = ServerState.Now() + wait;
            PushTo(t.Game, "requestMove_s", new { player = t.Turn, isFirst = t.First, lastMeld = LastMeld(t), timeout = t.Timeout });
            int moves = t.History.Count;
            int play = t.Play;
            Action move = () =>
            {
                if (S.Table != t || t.Play != play || t.History.Count != moves || !t.InGame) return;
                bool user = t.Turn == t.UserSeat;
                Move(t, user ? (t.Leading ? BigTwo.Lead(t.Hands[t.Turn]) : null) : t.PlainMove());
            };
            if (t.Turn == t.UserSeat) t.At(wait + Room("timeout_allowance", 2), move);
            else t.At(S.SeatThinkSeconds + (t.First ? 4 : 0), move);
        }

        private void Move(Table t, List<Card> cards)
        {
            int seat = t.Turn;
            t.Apply(cards);
            PushTo(t.Game, "moved_s", new { player = seat, meld = Meld(cards) });
            if (t.InGame) RequestMove(t);
            else PushTo(t.Game, "allMoved_s", EndGame(t, seat));
        }

        private static object Meld(List<Card> cards)
        {
            if (cards == null || cards.Count == 0) return new { type = "pass", cards = new List<Card>() };
            return new { type = BigTwo.Classify(cards).Wire, cards = cards };
        }

        private static object LastMeld(Table t)
        {
            if (t.Leading) return null;
            return new { player = t.LastSeat, meld = Meld(t.LastCards) };
        }

        /// <summary>The table as playerJoin answers it (StatusRespondStatus): a game just dealt waits
        /// for start_s; a join into a running game gets the move asked for and the game's moves.</summary>
        private object Status(Table t, bool dealt)
        {
            int now = ServerState.Now();
            Buff buff = S.Player.buff;
            return new
            {
                players = Enumerable.Range(1, 4).Select(seat => new { player = seat, cardCount = t.Hands[seat].Count, profile = t.Profiles[seat] }).ToList(),
                state = dealt ? "waiting" : "request_move",
                stateData = dealt ? null : new { player = t.Turn, isFirst = t.First, lastMeld = LastMeld(t), timeout = t.Timeout },
                totalPlay = t.Games,
                play = t.Play,
                bet = t.Bet,
                exp = WinExp,
                zone = t.Zone,
                history = t.History.Select(m => new { player = m.Seat, meld = Meld(m.Cards) }).ToList(),
                me = new
                {
                    player = t.UserSeat,
                    doubleExp = buff.doubleExp > now,
                    countCard = buff.countCard > now,
                    historyRecord = buff.historyRecord > now,
                    highLevelAiAuto = S.Player.useHighLevelAiAuto && buff.highLevelAiAuto > 0,
                    highLevelAiTips = buff.highLevelAiTips,
                    cards = t.Hands[t.UserSeat],
                },
            };
        }

        /// <summary>Scores a game the winner ended: each other seat pays the bet for each card left,
        /// times 2 for 10 to 12 cards, 3 for 13, and 2 for each 2 held (at most its coins); the
        /// winner takes it all. The user's coins, exp and game stats change in the state.</summary>
        private object EndGame(Table t, int winner)
        {
            var coin = new int[5];
            var exp = new int[5];
            var rows = new object[5];
            int won = 0;
            for (int seat = 1; seat <= 4; seat++)
            {
                if (seat == winner) continue;
                int left = t.Hands[seat].Count;
                int m10 = left >= 10 && left < 13 ? 2 : 1;
                int m13 = left == 13 ? 3 : 1;
                int m2 = 1 << t.Hands[seat].Count(c => c.rank == 2);
                int held = seat == t.UserSeat ? S.Player.coin : t.Profiles[seat].coin;
                int loss = Math.Min(t.Bet * left * m10 * m13 * m2, Math.Max(0, held));
                coin[seat] = -loss;
                exp[seat] = LoseExp;
                won += loss;
                rows[seat] = new { cardLeft = left, cardLeftCount10Multiplier = m10, cardLeftCount13Multiplier = m13, cardLeftRank2Multiplier = m2, totalMultiplier = m10 * m13 * m2 };
            }
            coin[winner] = won;
            exp[winner] = WinExp;
            rows[winner] = new { cardLeft = 0, cardLeftCount10Multiplier = 1, cardLeftCount13Multiplier = 1, cardLeftRank2Multiplier = 1, totalMultiplier = 1 };

            Player p = S.Player;
            int now = ServerState.Now();
            if (p.buff.doubleExp > now) exp[t.UserSeat] *= 2;
            if (p.useHighLevelAiAuto && p.buff.highLevelAiAuto > 0) p.buff.highLevelAiAuto--;
            p.coin += coin[t.UserSeat];
            p.exp += exp[t.UserSeat];
            p.gameStat.playCount++;
            if (winner == t.UserSeat)
            {
                p.gameStat.winCount++;
                p.gameStat.winStreak++;
            }
            else
            {
                p.gameStat.loseCount++;
                p.gameStat.winStreak = 0;
            }
            t.Profiles[t.UserSeat] = S.Brief();

            var players = new List<object>();
            for (int seat = 1; seat <= 4; seat++)
            {
                if (seat != t.UserSeat) t.Profiles[seat].coin += coin[seat];
                t.AccCoin[seat] += coin[seat];
                t.AccExp[seat] += exp[seat];
                JObject result = JObject.FromObject(rows[seat]);
                result["coin"] = coin[seat];
                result["exp"] = exp[seat];
                result["result"] = seat == winner ? "win" : "lose";
                players.Add(new
                {
                    player = seat,
                    cards = t.Hands[seat],
                    result = result,
                    accumulateCoin = t.AccCoin[seat],
                    accumulateExp = t.AccExp[seat],
                    stamp = new List<string>(),
                    profile = t.Profiles[seat],
                });
            }
            return new { players = players, nextGame = t.Play < t.Games, nextGameStartDateline = now + 10 };
        }
    }
}
