// Plain stand-in for the game's servers: the online table. One user is matched with three seats the
// server plays; the table deals real shuffled cards, keeps the turn order and the rounds, and scores
// each game when a hand is empty. Cards use the wire numbers: rank A=1 .. K=13, suit clubs 1 <
// diamonds 2 < hearts 3 < spades 4; a card's value is its number (3..K, A=14, 2=15) times ten plus
// its suit, so 3 of clubs is the lowest and 2 of spades the highest.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace StubServer
{
    public partial class ServerState
    {
        /// <summary>Games a table plays (its totalPlay).</summary>
        public int TableGames = 4;
        /// <summary>Seconds a seat the server plays waits before it moves.</summary>
        public double SeatThinkSeconds = 1;
        /// <summary>Seconds between the matching pushes (players found, then the room).</summary>
        public double MatchStepSeconds = 0.5;
        /// <summary>The user's table, from the queue on; null before the first queue and after leaving it.</summary>
        public Table Table;
        /// <summary>Where the tables' seats and shuffles come from.</summary>
        public Random Random = new Random();

        /// <summary>The seats the server plays.</summary>
        public List<Profile> SeatPlayers = new List<Profile>
        {
            new Profile { uid = 200001, name = "Robin", avatar = 2, title = 1, exp = 300, level = 9, coin = 300000, giftPoint = 12, country = "TW", gameStat = new GameStat { playCount = 210, winCount = 60, loseCount = 150, last100WinRate = 29 } },
            new Profile { uid = 200002, name = "Kai", avatar = 3, title = 0, exp = 80, level = 6, coin = 90000, giftPoint = 3, country = "HK", gameStat = new GameStat { playCount = 95, winCount = 30, loseCount = 65, last100WinRate = 31 } },
            new Profile { uid = 200003, name = "Lena", avatar = 4, title = 2, exp = 640, level = 15, coin = 800000, giftPoint = 48, country = "US", gameStat = new GameStat { playCount = 800, winCount = 260, loseCount = 540, last100WinRate = 33 } },
        };
    }

    /// <summary>MsgCard.</summary>
    public class Card
    {
        public int suit, rank;

        [JsonIgnore]
        public int Value
        {
            get { return BigTwo.Num(rank) * 10 + suit; }
        }
    }

    public enum HandKind { Single, Pair, Straight, FullHouse, Four, StraightFlush }

    /// <summary>A play's kind and the value of the card it is compared by.</summary>
    public class Hand
    {
        public HandKind Kind;
        public int Compare;

        public string Wire
        {
            get { return new[] { "single", "pair", "straight", "full_house", "four_of_a_kind", "straight_flush" }[(int)Kind]; }
        }
    }

    /// <summary>The table's rules: the hands, which play beats which, and the plain play of a seat.</summary>
    public static class BigTwo
    {
        // Straight windows (ranks) and the rank each is compared by: 2-3-4-5-6 the highest, A-2-3-4-5 the lowest.
        private static readonly int[][] Windows =
        {
            new[] { 2, 3, 4, 5, 6 }, new[] { 10, 11, 12, 13, 1 }, new[] { 9, 10, 11, 12, 13 }, new[] { 8, 9, 10, 11, 12 },
            new[] { 7, 8, 9, 10, 11 }, new[] { 6, 7, 8, 9, 10 }, new[] { 5, 6, 7, 8, 9 }, new[] { 4, 5, 6, 7, 8 },
            new[] { 3, 4, 5, 6, 7 }, new[] { 1, 2, 3, 4, 5 },
        };
        private static readonly int[] WindowTop = { 2, 1, 13, 12, 11, 10, 9, 8, 7, 5 };

        public static int Num(int rank)
        {
            return rank == 1 ? 14 : rank == 2 ? 15 : rank;
        }

        public static bool IsOpeningCard(Card c)
        {
            return c.rank == 3 && c.suit == 1;
        }

        /// <summary>The hand the cards make, or null: one card, a pair, or five cards as a straight
        /// (flush), a full house or four of a kind with one card.</summary>
        public static Hand Classify(List<Card> cards)
        {
            if (cards == null) return null;
            switch (cards.Count)
            {
                case 1:
                    return new Hand { Kind = HandKind.Single, Compare = cards[0].Value };
                case 2:
                    if (cards[0].rank != cards[1].rank) return null;
                    return new Hand { Kind = HandKind.Pair, Compare = Math.Max(cards[0].Value, cards[1].Value) };
                case 5:
                    var groups = cards.GroupBy(c => c.rank).ToList();
                    if (groups.Count == 2)
                    {
                        var big = groups.OrderByDescending(g => g.Count()).First();
                        return new Hand { Kind = big.Count() == 4 ? HandKind.Four : HandKind.FullHouse, Compare = big.Max(c => c.Value) };
                    }
                    if (groups.Count != 5) return null;
                    for (int i = 0; i < Windows.Length; i++)
                    {
                        if (Windows[i].All(r => cards.Any(c => c.rank == r)))
                        {
                            bool flush = cards.All(c => c.suit == cards[0].suit);
                            return new Hand { Kind = flush ? HandKind.StraightFlush : HandKind.Straight, Compare = cards.First(c => c.rank == WindowTop[i]).Value };
                        }
                    }
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>Whether a play beats the one before it: the same kind with a higher card; a
        /// straight flush beats any other kind, four of a kind any but a straight flush.</summary>
        public static bool Beats(Hand play, Hand front)
        {
            if (play.Kind == front.Kind) return play.Compare > front.Compare;
            if (play.Kind == HandKind.StraightFlush) return true;
            return play.Kind == HandKind.Four && front.Kind != HandKind.StraightFlush;
        }

        /// <summary>A lead: the lowest card, with its pair when the seat holds one.</summary>
        public static List<Card> Lead(List<Card> hand)
        {
            var sorted = hand.OrderBy(c => c.Value).ToList();
            var lead = new List<Card> { sorted[0] };
            var mate = sorted.Skip(1).FirstOrDefault(c => c.rank == sorted[0].rank);
            if (mate != null) lead.Add(mate);
            return lead;
        }

        /// <summary>The lowest hand of the front's kind that beats it, or null (a pass).</summary>
        public static List<Card> Follow(List<Card> hand, List<Card> front)
        {
            Hand f = Classify(front);
            List<Card> best = null;
            int bestValue = int.MaxValue;
            foreach (var pick in Subsets(hand, front.Count))
            {
                Hand h = Classify(pick);
                if (h != null && h.Kind == f.Kind && h.Compare > f.Compare && h.Compare < bestValue)
                {
                    best = pick;
                    bestValue = h.Compare;
                }
            }
            return best;
        }

        private static IEnumerable<List<Card>> Subsets(List<Card> cards, int size)
        {
            if (size == 0)
            {
                yield return new List<Card>();
                yield break;
            }
            for (int i = 0; i <= cards.Count - size; i++)
            {
                foreach (var rest in Subsets(cards.GetRange(i + 1, cards.Count - i - 1), size - 1))
                {
                    rest.Insert(0, cards[i]);
                    yield return rest;
                }
            }
        }

        public static List<List<Card>> Deal(Random random)
        {
            var deck = new List<Card>();
            for (int suit = 1; suit <= 4; suit++)
            {
                for (int rank = 1; rank <= 13; rank++) deck.Add(new Card { suit = suit, rank = rank });
            }
            for (int i = deck.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                var t = deck[i];
                deck[i] = deck[j];
                deck[j] = t;
            }
            var hands = new List<List<Card>>();
            for (int p = 0; p < 4; p++) hands.Add(deck.GetRange(p * 13, 13).OrderBy(c => c.Value).ToList());
            return hands;
        }
    }

    /// <summary>A move as the table keeps it (PlayerCardSuit): the seat and its cards, none for a pass.</summary>
    public class Move
    {
        public int Seat;
        public List<Card> Cards;
    }

    /// <summary>The user's table. Seats are the wire's player ids 1..4; the user holds UserSeat and the
    /// server plays the others. Timed work (matching pushes, the seats' moves, time-outs) waits in Due
    /// and runs from the server's clock while this is the state's table.</summary>
    public class Table
    {
        public int Zone, Bet, Games;
        /// <summary>The game being played or last played, 1..Games; 0 before the first.</summary>
        public int Play;
        /// <summary>Still in the queue (queueComplete_s not yet sent).</summary>
        public bool Matching;
        /// <summary>The game socket that joined last.</summary>
        public Session Game;
        public int UserSeat;
        public Profile[] Profiles = new Profile[5];
        public List<Card>[] Hands = new List<Card>[5];
        /// <summary>Seat to move; 0 while no game runs.</summary>
        public int Turn;
        /// <summary>Seat of the last play of the round (0 at the start of a game) and its cards.</summary>
        public int LastSeat;
        public List<Card> LastCards;
        /// <summary>The game's opening move is still to come (it must hold the 3 of clubs).</summary>
        public bool First;
        /// <summary>When the seat to move runs out of time (absolute seconds).</summary>
        public int Timeout;
        public List<Move> History = new List<Move>();
        public int[] AccCoin = new int[5], AccExp = new int[5];
        /// <summary>Sticker and gift times of the user, for the room's cool-downs.</summary>
        public int LastSticker, LastGift;
        public readonly List<KeyValuePair<DateTime, Action>> Due = new List<KeyValuePair<DateTime, Action>>();

        public bool InGame
        {
            get { return Turn > 0; }
        }

        /// <summary>The whole table is played.</summary>
        public bool Over
        {
            get { return Turn == 0 && Play >= Games; }
        }

        /// <summary>Whether the seat to move leads: a new game or everyone else passed.</summary>
        public bool Leading
        {
            get { return LastSeat == 0 || LastSeat == Turn; }
        }

        public void At(double seconds, Action action)
        {
            Due.Add(new KeyValuePair<DateTime, Action>(DateTime.UtcNow.AddSeconds(seconds), action));
        }

        /// <summary>Runs the timed work that is due, in time order.</summary>
        public void RunDue()
        {
            while (true)
            {
                var now = DateTime.UtcNow;
                int next = -1;
                for (int i = 0; i < Due.Count; i++)
                {
                    if (Due[i].Key <= now && (next < 0 || Due[i].Key < Due[next].Key)) next = i;
                }
                if (next < 0) return;
                var action = Due[next].Value;
                Due.RemoveAt(next);
                action();
            }
        }

        public void NewGame(Random random)
        {
            Play++;
            var hands = BigTwo.Deal(random);
            for (int seat = 1; seat <= 4; seat++) Hands[seat] = hands[seat - 1];
            Turn = Enumerable.Range(1, 4).First(seat => Hands[seat].Any(BigTwo.IsOpeningCard));
            LastSeat = 0;
            LastCards = null;
            First = true;
            History.Clear();
        }

        /// <summary>Plays the cards (null: a pass) for the seat to move and passes the turn on; a
        /// play that empties the hand ends the game (Turn 0).</summary>
        public void Apply(List<Card> cards)
        {
            int seat = Turn;
            History.Add(new Move { Seat = seat, Cards = cards ?? new List<Card>() });
            if (cards != null)
            {
                foreach (var c in cards) Hands[seat].RemoveAll(h => h.rank == c.rank && h.suit == c.suit);
                LastSeat = seat;
                LastCards = cards;
                First = false;
                if (Hands[seat].Count == 0)
                {
                    Turn = 0;
                    return;
                }
            }
            Turn = seat % 4 + 1;
        }

        /// <summary>Why the user's move is refused, or null when the table takes it.</summary>
        public string Refuse(List<Card> cards)
        {
            if (!InGame || Turn != UserSeat) return "It is not your turn.";
            if (cards == null) return Leading ? "You lead this round: play a hand." : null;
            if (cards.Select(c => c.rank * 10 + c.suit).Distinct().Count() != cards.Count
                || !cards.All(c => Hands[UserSeat].Any(h => h.rank == c.rank && h.suit == c.suit)))
            {
                return "Those cards are not in your hand.";
            }
            Hand hand = BigTwo.Classify(cards);
            if (hand == null) return "Those cards make no hand.";
            if (First && !cards.Any(BigTwo.IsOpeningCard)) return "The first play must hold the 3 of clubs.";
            if (!Leading && !BigTwo.Beats(hand, BigTwo.Classify(LastCards))) return "That hand does not beat the last play.";
            return null;
        }

        /// <summary>The plain play of the seat to move: a lead, else the lowest hand that follows, else a pass.</summary>
        public List<Card> PlainMove()
        {
            return Leading ? BigTwo.Lead(Hands[Turn]) : BigTwo.Follow(Hands[Turn], LastCards);
        }
    }
}
