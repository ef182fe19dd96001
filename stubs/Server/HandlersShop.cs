// Plain stand-in for the game's servers: the bag, store, month card and bankruptcy aid actions on the
// lobby socket. itemUse answers in the shape ItemProxy reads for the item's id (ItemProxy.SendItemUse).
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class Handlers
    {
        partial void RegisterShop()
        {
            On(Role.Lobby, "itemUse", (s, req) =>
            {
                int id = Int(req, "id");
                int quantity = Int(req, "quantity", 1);
                JToken cfg = S.ItemCfg(id);
                if (cfg == null || !(bool)cfg["can_use"])
                {
                    throw new ServerError("INVALID_PARAMS", "Item " + id + " cannot be used.");
                }
                if (quantity <= 0 || S.ShopItemCount(id) < quantity)
                {
                    throw new ServerError("NOT_ENOUGH_ITEM", "Not enough of item " + id + ".");
                }
                Player p = S.Player;
                if ((string)cfg["type"] == "box")
                {
                    return R(new { reward = S.OpenBoxes(id, quantity) });
                }
                switch (id)
                {
                    case 1:
                        // The rename card carries the new name: data{name} (RenameReq) -> RenameRes{bool}.
                        string name = Str(req["data"], "name").Trim();
                        if (name.Length == 0)
                        {
                            return R(false);
                        }
                        S.TakeItem(id, 1);
                        p.name = name;
                        return R(true);
                    case 7:
                        // A month card in force is not replaced: false, and the card stays.
                        if (S.InMonthCard())
                        {
                            return R(false);
                        }
                        S.TakeItem(id, 1);
                        p.monthCardEndDateline = ServerState.Now() + (int)S.Cfg("User", "Month_card", "life_time");
                        return R(true);
                }
                S.TakeItem(id, quantity);
                switch (id)
                {
                    case 8: case 9: case 10:
                        p.buff.doubleExp = ServerState.Extend(p.buff.doubleExp, id, 8, quantity);
                        return R(new { doubleExp = p.buff.doubleExp });
                    case 16: case 17: case 18:
                        p.buff.countCard = ServerState.Extend(p.buff.countCard, id, 16, quantity);
                        return R(new { countCard = p.buff.countCard });
                    case 19: case 20: case 21:
                        p.buff.historyRecord = ServerState.Extend(p.buff.historyRecord, id, 19, quantity);
                        return R(new { historyRecord = p.buff.historyRecord });
                    case 22:
                        p.buff.highLevelAiAuto += quantity;
                        return R(new { highLevelAiAuto = p.buff.highLevelAiAuto });
                    case 23:
                        p.buff.highLevelAiTips += quantity;
                        return R(new { highLevelAiTips = p.buff.highLevelAiTips });
                    case 24:
                        p.gameStat.disconnectCount = Math.Max(0, p.gameStat.disconnectCount - quantity);
                        return R(new { disconnectCount = p.gameStat.disconnectCount });
                }
                return R(new { reward = new List<Reward>() });
            });

            On(Role.Lobby, "itemSell", (s, req) =>
            {
                int id = Int(req, "id");
                int quantity = Int(req, "quantity", 1);
                JToken cfg = S.ItemCfg(id);
                if (cfg == null || !(bool)cfg["can_sell"])
                {
                    throw new ServerError("INVALID_PARAMS", "Item " + id + " cannot be sold.");
                }
                S.TakeItem(id, quantity);
                var coins = new Reward { type = "currency", typeId = ServerState.CoinId, quantity = quantity * (int)cfg["coin"] };
                return R(S.Grant(new List<Reward> { coins }));
            });

            // A gem buy at the storeInfo price (the discount's gem, else the config's).
            On(Role.Lobby, "storeBuy", (s, req) =>
            {
                int id = Int(req, "id");
                JToken cfg = S.Cfg("Store", "list", "store_" + id);
                if (cfg == null || ((bool)cfg["vip_only"] && S.Player.vip <= 0))
                {
                    throw new ServerError("INVALID_PARAMS", "Store item " + id + " is not for sale.");
                }
                int[] discount;
                int price = S.Discounts.TryGetValue(id, out discount) ? discount[1] : (int)cfg["gem"];
                if (S.Player.gem < price)
                {
                    throw new ServerError("NOT_ENOUGH_GEM", "Not enough gems.");
                }
                S.Player.gem -= price;
                List<Reward> product = S.Grant(ServerState.Rewards(cfg["store_product"]));
                return R(new { gem = S.Player.gem, product = product });
            });

            // An order for a product; billing never pays it, so it never completes.
            On(Role.Lobby, "purchaseStart", (s, req) =>
            {
                int id = Int(req, "id");
                if (S.Cfg("Product", "list", "product_" + id) == null)
                {
                    throw new ServerError("INVALID_PARAMS", "No product " + id + ".");
                }
                int pid = S.Orders.Count + 1;
                S.Orders[pid] = id;
                return R(new { pid = pid });
            });

            On(Role.Lobby, "userCollectMonthCard", (s, req) =>
            {
                Player p = S.Player;
                if (!S.InMonthCard())
                {
                    throw new ServerError("INVALID_PARAMS", "No month card.");
                }
                int now = ServerState.Now();
                if (p.monthCardCollectDateline > 0 && S.LocalDay(p.monthCardCollectDateline) == S.LocalDay(now))
                {
                    throw new ServerError("REWARD_COLLECTED", "Collected today.");
                }
                p.monthCardCollectDateline = now;
                return R(S.Grant(ServerState.Rewards(S.Cfg("User", "Month_card", "reward"))));
            });

            On(Role.Lobby, "userBankruptcyAid", (s, req) =>
            {
                Player p = S.Player;
                int today = S.LocalDay(ServerState.Now());
                if (S.BankruptcyAidDay != today)
                {
                    S.BankruptcyAidDay = today;
                    p.todayBankruptcyAidCount = 0;
                }
                if (p.coin >= (int)S.Cfg("User", "Bankruptcy", "min_coin"))
                {
                    throw new ServerError("INVALID_PARAMS", "Not bankrupt.");
                }
                if (p.todayBankruptcyAidCount >= S.MaxBankruptcyAid())
                {
                    throw new ServerError("NO_AID_LEFT", "No aid left today.");
                }
                p.todayBankruptcyAidCount++;
                return R(S.Grant(ServerState.Rewards(S.Cfg("User", "Bankruptcy", "free_aid"))));
            });
        }
    }
}
