// Plain stand-in for the game's servers: the lobby (hall) socket. The eleven startup requests of
// ProtocolMgr and the requests the hall sends when it opens; replies wrap their data as {"result": ...}
// in the shapes of the client's *Res classes.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class Handlers
    {
        private void RegisterHall()
        {
            // ---- startup (ProtocolMgr, in its order) ----
            On(Role.Lobby, "configGet", (s, req) => R(new { config = S.Config }));

            On(Role.Lobby, "userGet", (s, req) =>
            {
                JObject user = JObject.FromObject(S.Player);
                user["items"] = JArray.FromObject(S.BagItems());
                // A table whose game began and is not over keeps the user's seat: the client rejoins it.
                Table t = S.Table;
                bool inGame = t != null && t.Play > 0 && !t.Over;
                user["inGame"] = inGame;
                user["currentGameHost"] = inGame ? m_server.Address(Role.Game) : "";
                return R(user);
            });

            On(Role.Lobby, "signInInfo", (s, req) => R(new { signed = S.SignedToday, day = S.SignInDay }));

            On(Role.Lobby, "stickerInfo", (s, req) => R(new
            {
                sticker = S.StickerSet,
                list = S.SettleStickers().ToDictionary(t => "sticker_" + t.stickerId),
            }));

            On(Role.Lobby, "friendInfo", (s, req) => R(new { friends = S.Friends, invitation = S.Invitations }));

            On(Role.Lobby, "itemList", (s, req) => R(S.BagItems()));

            On(Role.Lobby, "mailList", (s, req) => R(S.Mails));

            On(Role.Lobby, "guildUserInfo", (s, req) => R(S.Membership));

            On(Role.Lobby, "eventInfo", (s, req) => R(new { events = S.Events }));

            On(Role.Lobby, "missionInfo", (s, req) => R(new
            {
                activity = S.Activity,
                rewardedActivity = S.RewardedActivity.Select(a => a.ToString()).ToList(),
                status = S.Missions.ToDictionary(m => "mission_" + m.id),
            }));

            On(Role.Lobby, "achievementInfo", (s, req) => R(new
            {
                status = S.Achievements.ToDictionary(a => "achievement_" + a.id, a => (object)new
                {
                    value = new
                    {
                        level_0 = a.values[0], level_1 = a.values[1], level_2 = a.values[2],
                        level_3 = a.values[3], level_4 = a.values[4], level_5 = a.values[5],
                    },
                    level = a.level,
                }),
            }));

            // ---- the hall opening ----
            On(Role.Lobby, "userImportantInfo", (s, req) => R(new
            {
                exp = S.Player.exp,
                level = S.Player.level,
                coin = S.Player.coin,
                gem = S.Player.gem,
                availableTitle = S.Player.availableTitle,
                items = S.BagItems(),
            }));

            // Purchase extras of the products in the config; the 1200-gem product carries the month card.
            On(Role.Lobby, "purchaseGet", (s, req) =>
            {
                var products = new Dictionary<string, object>();
                JToken list = S.Cfg("Product", "list");
                if (list != null)
                {
                    foreach (JProperty p in list.Children<JProperty>())
                    {
                        int id = (int)p.Value["id"];
                        bool monthCard = (int?)p.Value["gem"] == 1200;
                        products["product_" + id] = new
                        {
                            id = id,
                            reward = new List<Reward>(),
                            stamp = monthCard ? new List<string> { "month_card" } : new List<string>(),
                        };
                    }
                }
                return R(new { products = products });
            });

            On(Role.Lobby, "storeInfo", (s, req) => R(new
            {
                prices = S.Discounts.ToDictionary(d => "store_" + d.Key, d => (object)new { discount = d.Value[0], gem = d.Value[1] }),
            }));

            // Rank lists: 1 rich (coin), 2 win (wins), 3 RP (gift points), 4 guilds.
            On(Role.Lobby, "rankList", (s, req) =>
            {
                int id = Int(req, "id", 1);
                // Only ranks the config's reward brackets cover are sent (RankView shows each one's reward).
                JToken brackets = S.Cfg("Rank", "list", "rank_" + id, "reward_rank");
                int covered = brackets == null ? 0 : brackets.Max(b => (int)b["max"]);
                if (id == 4)
                {
                    var guilds = S.Guilds.OrderByDescending(g => g.guildCoin).Take(covered).ToList();
                    int myGuild = guilds.FindIndex(g => g.gid == S.Membership.gid) + 1;
                    return R(new
                    {
                        list = guilds.Select((g, i) => new { roleId = g.gid, lastRank = i + 1, rank = i + 1, profile = g }).ToList(),
                        myRankData = myGuild == 0 ? null : new { rankId = id, roleId = S.Membership.gid.ToString(), value = guilds[myGuild - 1].guildCoin, lastRank = myGuild, rank = myGuild },
                    });
                }
                Func<Profile, int> value = p => id == 1 ? p.coin : id == 2 ? p.gameStat.winCount : p.giftPoint;
                var players = new List<Profile> { S.Brief() };
                players.AddRange(S.Friends);
                players.AddRange(S.Others);
                players = players.OrderByDescending(value).Take(covered).ToList();
                int mine = players.FindIndex(p => p.uid == S.Player.uid) + 1;
                return R(new
                {
                    list = players.Select((p, i) => new { rankId = id, roleId = p.uid.ToString(), value = value(p), lastRank = i + 1, rank = i + 1, profile = p }).ToList(),
                    myRankData = mine == 0 ? null : new { rankId = id, roleId = S.Player.uid.ToString(), value = value(S.Brief()), lastRank = mine, rank = mine },
                });
            });

            // The day's login reward, open all of the player's local day. The client subtracts
            // userTimeZoneOffset from the datelines and reads them as local time, so they are given
            // as the local wall-clock seconds.
            On(Role.Lobby, "loginRewardInfo", (s, req) => R(LoginReward()));

            On(Role.Lobby, "onlineRewardInfo", (s, req) => R(new { level = S.OnlineRewardLevel }));
        }

        private object LoginReward()
        {
            int offset = S.Player.timeZoneOffset;
            int local = ServerState.Now() + offset;
            int start = local - local % (24 * 3600);
            if (S.LoginRewardTakenDay >= start) start = S.LoginRewardTakenDay + 24 * 3600;
            return new
            {
                nextReward = new
                {
                    id = S.LoginRewardId,
                    startDateline = start,
                    endDateline = start + 24 * 3600 - 1,
                    reward = new List<Reward> { new Reward { type = "currency", typeId = ServerState.CoinId, quantity = 1000 } },
                },
                userTimeZoneOffset = offset,
                userTimeAtServer = local,
            };
        }
    }
}
