// Plain stand-in for the game's servers: the state of stickers, tasks, sign-in, boon rewards and
// activities beyond the rows of State.cs, and the rules that move coins, gems and items for them.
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

        /// <summary>Takes quantity of an item the player has (callers check ShopItemCount first).</summary>
        public void BoonTakeItem(int typeId, int quantity)
        {
            foreach (var item in Items.Where(i => i.typeId == typeId))
            {
                int take = Math.Min(item.quantity, quantity);
                item.quantity -= take;
                quantity -= take;
            }
        }

        /// <summary>Gives config rewards ({type, type_id, quantity}) and returns them as RewardVo rows.</summary>
        public List<Reward> BoonGrant(JToken rewards)
        {
            var list = new List<Reward>();
            foreach (JToken r in rewards ?? new JArray())
            {
                list.Add(new Reward { type = (string)r["type"], typeId = (int)r["type_id"], quantity = (int)r["quantity"] });
            }
            BoonGrant(list);
            return list;
        }

        public void BoonGrant(List<Reward> rewards)
        {
            foreach (var r in rewards)
            {
                if (r.type == "currency")
                {
                    if (r.typeId == CoinId) Player.coin += r.quantity;
                    else Player.gem += r.quantity;
                }
                else
                {
                    var row = Items.FirstOrDefault(i => i.typeId == r.typeId && i.endDateline == 0);
                    if (row == null)
                    {
                        Items.Add(new ItemRow { typeId = r.typeId, quantity = r.quantity, createDateline = Now() });
                    }
                    else
                    {
                        row.quantity += r.quantity;
                    }
                }
            }
        }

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
