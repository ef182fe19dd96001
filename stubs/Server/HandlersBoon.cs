// Plain stand-in for the game's servers: the lobby (hall) actions of stickers, tasks and
// achievements, sign-in, the boon rewards and the activities. The info actions sent at startup are
// in HandlersHall.cs. Replies wrap their data as {"result": ...} in the shapes of the client's
// *Res classes; what the state does not allow is refused with an error code of msg_error_code.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class Handlers
    {
        partial void RegisterBoon()
        {
            // ---- stickers ----
            On(Role.Lobby, "stickerSet", (s, req) =>
            {
                StickerRow sticker = BoonSticker(req);
                if (sticker.level <= 0) throw new ServerError("STICKER_NOT_OWNED", "The sticker is not owned.");
                S.StickerSet = sticker.stickerId;
                return R(true);
            });

            // A draw costs Sticker.cost.coin or .gem and gives sticker fragments.
            On(Role.Lobby, "stickerDraw", (s, req) =>
            {
                bool gem = Str(req, "type") == "gem";
                int cost = (int)S.Cfg("Sticker", "cost", gem ? "gem" : "coin");
                if (gem && S.Player.gem < cost) throw new ServerError("NOT_ENOUGH_GEM", "Not enough gems.");
                if (!gem && S.Player.coin < cost) throw new ServerError("NOT_ENOUGH_COIN", "Not enough coins.");
                if (gem) S.Player.gem -= cost;
                else S.Player.coin -= cost;
                var reward = new List<Reward> { S.DrawFragment(gem) };
                S.Grant(reward);
                return R(new { coin = S.Player.coin, gem = S.Player.gem, reward = reward });
            });

            // Unlock (level 0) and upgrade: the fragments of level_list[level]; an upgrade with a
            // time runs until then (the level rises when it ends or is sped up).
            On(Role.Lobby, "stickerUpgrade", (s, req) =>
            {
                S.SettleStickers();
                StickerRow sticker = BoonSticker(req);
                JToken cfg = S.Cfg("Sticker", "list", "sticker_" + sticker.stickerId);
                JToken level = cfg["level_list"]["level_" + sticker.level];
                if (sticker.upgradeEndDateline > 0 || sticker.level >= (int)cfg["max_level"] || level == null)
                {
                    throw new ServerError("INVALID_PARAMS", "The sticker cannot be upgraded now.");
                }
                int fragmentId = (int)cfg["fragment_item_id"];
                int need = (int)level["fragment"];
                if (S.ShopItemCount(fragmentId) < need) throw new ServerError("NOT_ENOUGH_ITEM", "Not enough fragments.");
                S.TakeItem(fragmentId, need);
                int time = (int)level["time"];
                if (time > 0) sticker.upgradeEndDateline = ServerState.Now() + time;
                else sticker.level++;
                return R(new { fragment = S.ShopItemCount(fragmentId), sticker = sticker });
            });

            // Ends a running upgrade for one gem a speed_up_per_gem seconds left.
            On(Role.Lobby, "stickerSpeedUpUpgrade", (s, req) =>
            {
                S.SettleStickers();
                StickerRow sticker = BoonSticker(req);
                if (sticker.upgradeEndDateline <= 0) throw new ServerError("INVALID_PARAMS", "The sticker is not upgrading.");
                JToken cfg = S.Cfg("Sticker", "list", "sticker_" + sticker.stickerId);
                int cost = (int)Math.Ceiling((sticker.upgradeEndDateline - ServerState.Now()) / (double)(int)S.Cfg("Sticker", "speed_up_per_gem"));
                if (S.Player.gem < cost) throw new ServerError("NOT_ENOUGH_GEM", "Not enough gems.");
                S.Player.gem -= cost;
                sticker.level++;
                sticker.upgradeEndDateline = 0;
                return R(new { fragment = S.ShopItemCount((int)cfg["fragment_item_id"]), sticker = sticker });
            });

            // ---- tasks and achievements ----
            On(Role.Lobby, "missionComplete", (s, req) =>
            {
                MissionRow mission = S.Missions.FirstOrDefault(m => m.id == Int(req, "id"));
                JToken cfg = mission == null ? null : S.Cfg("Mission", "list", "mission_" + mission.id);
                if (cfg == null) throw new ServerError("INVALID_PARAMS", "No such task.");
                if (mission.collectDateline > 0) throw new ServerError("REWARD_COLLECTED", "Already collected.");
                if ((bool)cfg["vip_only"] && S.Player.vip <= 0) throw new ServerError("VIP_REQUIRED", "VIP only.");
                if (mission.value < (int)cfg["value"]) throw new ServerError("REWARD_NOT_READY", "The task is not done.");
                mission.collectDateline = ServerState.Now();
                S.Activity += (int)cfg["activity"];
                return R(S.Grant(ServerState.Rewards(cfg["reward"])));
            });

            On(Role.Lobby, "missionReward", (s, req) =>
            {
                int activity = Int(req, "activity");
                JToken cfg = S.Cfg("Mission", "activity_list", "activity_" + activity);
                if (cfg == null) throw new ServerError("INVALID_PARAMS", "No such box.");
                if (S.RewardedActivity.Contains(activity)) throw new ServerError("REWARD_COLLECTED", "Already opened.");
                if (S.Activity < activity) throw new ServerError("REWARD_NOT_READY", "Not enough activity.");
                S.RewardedActivity.Add(activity);
                return R(S.Grant(ServerState.Rewards(cfg["reward"])));
            });

            // The reply's level is the one collected; the client shows level + 1.
            On(Role.Lobby, "achievementReward", (s, req) =>
            {
                AchievementRow row = S.Achievements.FirstOrDefault(a => a.id == Int(req, "id"));
                JToken cfg = row == null ? null : S.Cfg("Achievement", "list", "achievement_" + row.id);
                if (cfg == null) throw new ServerError("INVALID_PARAMS", "No such achievement.");
                if (row.level >= (int)cfg["max_level"]) throw new ServerError("REWARD_COLLECTED", "Every level is collected.");
                JToken level = cfg["level_list"]["level_" + row.level];
                if (row.values[row.level] < (int)level["value"]) throw new ServerError("REWARD_NOT_READY", "The level is not reached.");
                var reward = S.Grant(ServerState.Rewards(level["reward"]));
                row.level++;
                return R(new { reward = reward, level = row.level - 1 });
            });

            // ---- sign-in and boon ----
            On(Role.Lobby, "signInSignIn", (s, req) =>
            {
                if (S.SignedToday) throw new ServerError("REWARD_COLLECTED", "Already signed today.");
                int day = Int(req, "day");
                JToken cfg = S.Cfg("Sign_in", "list", "day_" + day);
                if (day != S.SignInDay || cfg == null) throw new ServerError("INVALID_PARAMS", "Not today's sign-in.");
                S.SignedToday = true;
                return R(new { day = day, reward = S.Grant(ServerState.Rewards(cfg["reward"])) });
            });

            // The day's reward of LoginReward(); once taken, the next one opens the next day.
            On(Role.Lobby, "loginRewardReward", (s, req) =>
            {
                JObject info = JObject.FromObject(LoginReward());
                JToken next = info["nextReward"];
                int local = ServerState.Now() + S.Player.timeZoneOffset;
                if (Int(req, "id") != S.LoginRewardId) throw new ServerError("INVALID_PARAMS", "Not the next login reward.");
                if (local < (int)next["startDateline"] || local > (int)next["endDateline"])
                {
                    throw new ServerError("REWARD_NOT_READY", "The login reward is not open yet.");
                }
                var reward = next["reward"].ToObject<List<Reward>>();
                S.Grant(reward);
                S.LoginRewardId++;
                S.LoginRewardTakenDay = (int)next["startDateline"];
                return R(new { reward = reward, nextReward = JObject.FromObject(LoginReward())["nextReward"] });
            });

            // Level L is due online_reward level_L.time seconds after the last claim.
            On(Role.Lobby, "onlineRewardReward", (s, req) =>
            {
                int level = Int(req, "level", -1);
                if (level != S.OnlineRewardLevel) throw new ServerError("INVALID_PARAMS", "Not the next online reward.");
                JToken cfg = S.Cfg("online_reward", "level_list", "level_" + level);
                if (level >= (int)S.Cfg("online_reward", "max_level") || cfg == null)
                {
                    throw new ServerError("REWARD_COLLECTED", "Every online reward is collected.");
                }
                if (ServerState.Now() - S.OnlineRewardSince < (int)cfg["time"])
                {
                    throw new ServerError("REWARD_NOT_READY", "The online reward is not due yet.");
                }
                S.OnlineRewardLevel++;
                S.OnlineRewardSince = ServerState.Now();
                return R(new { reward = S.Grant(ServerState.Rewards(cfg["reward"])) });
            });

            // ---- activities: the detail's data by ActivityUtil.GetDatailType ----
            On(Role.Lobby, "eventDetail", (s, req) =>
            {
                EventRow ev = S.Events.FirstOrDefault(e => e.id == Str(req, "id"));
                if (ev == null) throw new ServerError("INVALID_PARAMS", "No such activity.");
                int type = int.Parse(ev.typeId);
                if (type >= 1 && type <= 8)
                {
                    int limit = (int?)S.Cfg("Event", "list", ev.typeId, "data", "limit") ?? 0;
                    var players = new List<Profile> { S.Brief() };
                    players.AddRange(S.Friends);
                    players.AddRange(S.Others);
                    var ranked = players.Where(p => ServerState.EventValue(p, type) >= limit)
                        .OrderByDescending(p => ServerState.EventValue(p, type)).ToList();
                    return R(new
                    {
                        info = ev,
                        data = new
                        {
                            list = ranked.Select((p, i) => new { roleId = p.uid.ToString(), value = ServerState.EventValue(p, type).ToString(), rank = i + 1, profile = p }).ToList(),
                            value = ServerState.EventValue(S.Brief(), type).ToString(),
                        },
                    });
                }
                if (type == 9)
                {
                    var guilds = S.Guilds.OrderByDescending(g => g.guildCoin).ToList();
                    GuildRow mine = S.Guilds.FirstOrDefault(g => g.gid == S.Membership.gid);
                    return R(new
                    {
                        info = ev,
                        data = new
                        {
                            list = guilds.Select((g, i) => new { eventId = int.Parse(ev.id), roleId = g.gid, value = g.guildCoin, rank = i + 1, profile = g }).ToList(),
                            value = mine == null ? 0 : mine.guildCoin,
                        },
                    });
                }
                if ((type >= 10 && type <= 11) || (type >= 14 && type <= 18))
                {
                    return R(new { info = ev, data = new { value = ServerState.EventValue(S.Brief(), type) } });
                }
                return R(new { info = ev, data = new { } });
            });
        }

        private StickerRow BoonSticker(JToken req)
        {
            StickerRow sticker = S.Stickers.FirstOrDefault(t => t.stickerId == Int(req, "id"));
            if (sticker == null) throw new ServerError("INVALID_PARAMS", "No such sticker.");
            return sticker;
        }
    }
}
