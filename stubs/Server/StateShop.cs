// Plain stand-in for the game's servers: the shop area's state and rules. Items used, opened and
// sold, store buys, purchase orders (billing never pays them), the month card, the bankruptcy aid and
// the VIP level that a typed VIP_UPGRADE push brings. Grant and TakeItem serve every area.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class ServerState
    {
        public const int GemId = 2;

        /// <summary>purchaseStart's orders: pid to product id. None is ever paid.</summary>
        public Dictionary<int, int> Orders = new Dictionary<int, int>();
        /// <summary>The player's local day (days since 1970) that todayBankruptcyAidCount counts.</summary>
        public int BankruptcyAidDay;
        /// <summary>Boxes opened so far; each box gives the next item of BoxItems in turn.</summary>
        public int BoxesOpened;
        public static readonly int[] BoxItems = { 8, 16, 19, 23, 24, 2 };

        public int LocalDay(int utc)
        {
            return (utc + Player.timeZoneOffset) / (24 * 3600);
        }

        public JToken ItemCfg(int typeId)
        {
            return Cfg("Item", "list", "item_" + typeId);
        }

        public int ShopItemCount(int typeId)
        {
            return Items.Where(i => i.typeId == typeId).Sum(i => i.quantity);
        }

        /// <summary>Takes quantity of an item, or refuses with NOT_ENOUGH_ITEM.</summary>
        public void TakeItem(int typeId, int quantity)
        {
            if (quantity <= 0 || ShopItemCount(typeId) < quantity)
            {
                throw new ServerError("NOT_ENOUGH_ITEM", "Not enough of item " + typeId + ".");
            }
            foreach (var item in Items.Where(i => i.typeId == typeId))
            {
                int take = Math.Min(item.quantity, quantity);
                item.quantity -= take;
                quantity -= take;
            }
            Items.RemoveAll(i => i.quantity <= 0);
        }

        /// <summary>Config rewards ({type, type_id, quantity}) as RewardVo rows.</summary>
        public static List<Reward> Rewards(JToken rewards)
        {
            var list = new List<Reward>();
            foreach (JToken r in rewards ?? new JArray())
            {
                list.Add(new Reward { type = (string)r["type"], typeId = (int)r["type_id"], quantity = (int)r["quantity"] });
            }
            return list;
        }

        /// <summary>Adds rewards to the player: currency 1 coins, 2 gems; items to the bag; titles.</summary>
        public List<Reward> Grant(List<Reward> rewards)
        {
            foreach (var r in rewards)
            {
                if (r.type == "currency")
                {
                    if (r.typeId == CoinId) Player.coin += r.quantity;
                    else if (r.typeId == GemId) Player.gem += r.quantity;
                }
                else if (r.type == "title")
                {
                    if (!Player.availableTitle.Any(t => t.title == r.typeId)) Player.availableTitle.Add(new TitleRow { title = r.typeId });
                }
                else
                {
                    var row = Items.FirstOrDefault(i => i.typeId == r.typeId);
                    if (row == null) Items.Add(new ItemRow { typeId = r.typeId, quantity = r.quantity, createDateline = Now() });
                    else row.quantity += r.quantity;
                }
            }
            return rewards;
        }

        /// <summary>
        /// Opens boxes: each needs its key (config data.key, -1 none) and gives coins worth ten times
        /// its sell price and the next item of BoxItems. Equal rewards are added up.
        /// </summary>
        public List<Reward> OpenBoxes(int typeId, int quantity)
        {
            int key = (int)ItemCfg(typeId)["data"]["key"];
            if (key > 0 && ShopItemCount(key) < quantity)
            {
                throw new ServerError("NOT_ENOUGH_ITEM", "The box needs its key.");
            }
            TakeItem(typeId, quantity);
            if (key > 0) TakeItem(key, quantity);
            var rewards = new List<Reward>();
            for (int i = 0; i < quantity; i++)
            {
                Add(rewards, "currency", CoinId, 10 * (int)ItemCfg(typeId)["coin"]);
                Add(rewards, "item", BoxItems[BoxesOpened++ % BoxItems.Length], 1);
            }
            return Grant(rewards);
        }

        private static void Add(List<Reward> list, string type, int typeId, int quantity)
        {
            var same = list.FirstOrDefault(r => r.type == type && r.typeId == typeId);
            if (same == null) list.Add(new Reward { type = type, typeId = typeId, quantity = quantity });
            else same.quantity += quantity;
        }

        /// <summary>The end of a timed buff extended by quantity items of 4 h, 24 h or 7 d (first id of the three).</summary>
        public static int Extend(int end, int typeId, int firstId, int quantity)
        {
            int[] hours = { 4, 24, 7 * 24 };
            return Math.Max(end, Now()) + quantity * hours[typeId - firstId] * 3600;
        }

        public bool InMonthCard()
        {
            return Now() <= Player.monthCardEndDateline;
        }

        public JToken VipCfg(int level)
        {
            return Cfg("User", "vip_list", "vip_" + level);
        }

        /// <summary>Aid a day: free_aid_count plus the VIP level's benefit 7 (enBankruptcyAdd).</summary>
        public int MaxBankruptcyAid()
        {
            int max = (int)Cfg("User", "Bankruptcy", "free_aid_count");
            JToken add = VipCfg(Player.vip)?["benefit"]?["7"];
            return add == null ? max : max + (int)add["value"];
        }

        /// <summary>What a typed push means for the state: VIP_UPGRADE raises the VIP level (and the
        /// gems bought to that level's need) and mails the level's gift.</summary>
        public void ShopApplyPush(string action, string payloadJson)
        {
            if (action != "notification_s") return;
            JObject push;
            try { push = JObject.Parse(string.IsNullOrEmpty(payloadJson) ? "{}" : payloadJson); }
            catch (Exception) { return; }
            int vip = (int?)push["data"]?["vip"] ?? 0;
            JToken cfg = VipCfg(vip);
            if ((string)push["name"] != "VIP_UPGRADE" || cfg == null || vip <= Player.vip) return;
            Player.vip = vip;
            Player.totalPurchaseGem = Math.Max(Player.totalPurchaseGem, (int)cfg["gem_need"]);
            SocialMail("VIP" + vip + " gift", "Your gift for reaching VIP" + vip + ".", Rewards(cfg["reward"]));
        }
    }
}
