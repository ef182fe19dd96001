// Plain stand-in for the game's servers: the state of stickers, tasks, sign-in, boon rewards and
// activities beyond the rows of State.cs, and the rules of sticker draws and activity scores.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class ServerState
    {
        /// <summary>When the online-reward countdown started: the server's start, then each claim.</summary>
        public int OnlineRewardSince = Now();
        /// <summary>The local day start (seconds) whose login reward was collected; 0 none.</summary>
        public int LoginRewardTakenDay;
        private readonly Random m_boonRandom = new Random();

        /// <summary>A sticker draw: one fragment of a random sticker, three for gems.</summary>
        public Reward DrawFragment(bool gem)
        {
            var stickers = Cfg("Sticker", "list").Children<JProperty>().ToList();
            JToken pick = stickers[m_boonRandom.Next(stickers.Count)].Value;
            return new Reward { type = "item", typeId = (int)pick["fragment_item_id"], quantity = gem ? 3 : 1 };
        }

        /// <summary>Ends the timed sticker upgrades whose time is over; returns the stickers.</summary>
        public List<StickerRow> SettleStickers()
        {
            foreach (var s in Stickers.Where(s => s.upgradeEndDateline > 0 && s.upgradeEndDateline <= Now()))
            {
                s.level++;
                s.upgradeEndDateline = 0;
            }
            return Stickers;
        }

        /// <summary>A player's score in an activity of the given type (enActivity): win streak, EXP,
        /// gift points, else wins.</summary>
        public static int EventValue(Profile p, int type)
        {
            switch (type)
            {
                case 1: return p.gameStat.winStreak;
                case 4:
                case 11: return p.exp;
                case 6: return p.giftPoint;
                default: return p.gameStat.winCount;
            }
        }
    }
}
