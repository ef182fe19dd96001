// Plain stand-in for the game's servers: the in-memory state every handler reads and changes. One
// player and what belongs to them, a few other players and guilds, and the config (config.json).
// Row classes use the wire names, so they serialize as the client's classes read them.
// Ids that point into the client's local tables (Resources/Configs): items 1..24 as in ItemConst plus
// sticker fragments 101..106, stickers 1..6, titles 1..3, avatars 1..4, missions 1..5, achievements
// 1..3, event types 2/9/11/13 (enActivity), countries TW/HK/US; currency typeId 1 = coin, 2 = gem.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class ServerState
    {
        /// <summary>Currency typeId of coins (gems are 2).</summary>
        public const int CoinId = 1;

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>configGet's result.config (the client's ConfigVo), loaded from config.json.</summary>
        public JObject Config;
        public Player Player;
        public List<ItemRow> Items = new List<ItemRow>();
        public List<MailRow> Mails = new List<MailRow>();
        public List<Profile> Friends = new List<Profile>();
        public List<Invitation> Invitations = new List<Invitation>();
        /// <summary>Other players the server knows (rank lists, later search and recommend).</summary>
        public List<Profile> Others = new List<Profile>();
        /// <summary>The player's guild membership; gid 0 is no guild.</summary>
        public GuildMember Membership = new GuildMember();
        public List<GuildRow> Guilds = new List<GuildRow>();
        /// <summary>The sticker in use (stickerInfo's "sticker").</summary>
        public int StickerSet;
        public List<StickerRow> Stickers = new List<StickerRow>();
        /// <summary>The sign-in day to sign next (1..7) and whether today is signed.</summary>
        public int SignInDay;
        public bool SignedToday;
        public int Activity;
        public List<int> RewardedActivity = new List<int>();
        public List<MissionRow> Missions = new List<MissionRow>();
        public List<AchievementRow> Achievements = new List<AchievementRow>();
        public List<EventRow> Events = new List<EventRow>();
        public int LoginRewardId;
        public int OnlineRewardLevel;
        /// <summary>Store discounts by store id: (discount percent, gem).</summary>
        public Dictionary<int, int[]> Discounts = new Dictionary<int, int[]>();
        /// <summary>Tokens handed out by userExchangeToken, to the uid they stand for.</summary>
        public Dictionary<string, int> Tokens = new Dictionary<string, int>();

        public ServerState(JObject config)
        {
            Config = config;
            int now = Now();
            int day = 24 * 3600;
            var stat = new GameStat { playCount = 120, winCount = 40, loseCount = 75, drawCount = 2, disconnectCount = 3, winStreak = 2, last100WinRate = 34 };
            Player = new Player
            {
                uid = 382052, name = "Player", avatar = 1, title = 1, exp = 350, level = 5, gem = 120, coin = 50000,
                giftPoint = 30, vip = 0, inviteCode = "AB12CD", country = "TW", registerDateline = now - 30 * day,
                lastDateline = now - day, gameStat = stat, buff = new Buff { highLevelAiAuto = 5 },
                availableTitle = new List<TitleRow>
                {
                    new TitleRow { title = 1, expireDateline = 0 },
                    new TitleRow { title = 2, expireDateline = now + 7 * day },
                },
            };
            Players[Player.uid] = Player;
            Players[100002] = new Player
            {
                uid = 100002, name = "Mei", avatar = 2, title = 2, exp = 120, level = 8, gem = 40, coin = 82000,
                giftPoint = 55, vip = 1, inviteCode = "MEI002", country = "HK", registerDateline = now - 200 * day,
                lastDateline = now - 600, gameStat = new GameStat { playCount = 300, winCount = 110, loseCount = 185, winStreak = 1, last100WinRate = 38 },
                availableTitle = new List<TitleRow> { new TitleRow { title = 2, expireDateline = 0 } },
            };
            Items.Add(new ItemRow { typeId = 1, quantity = 1, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 3, quantity = 1, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 8, quantity = 2, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 12, quantity = 1, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 23, quantity = 3, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 101, quantity = 12, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 104, quantity = 5, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 7, quantity = 1, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 11, quantity = 5, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 13, quantity = 1, createDateline = now - day });
            Items.Add(new ItemRow { typeId = 6, quantity = 1, createDateline = now - day });

            Mails.Add(new MailRow
            {
                id = "1", title = "Welcome", content = "Welcome to the tables. Good luck!", createDateline = now - 2 * day,
                attachments = new List<Reward>(),
            });
            Mails.Add(new MailRow
            {
                id = "2", title = "A gift for you", content = "Here is a small gift to start with.", createDateline = now - 3600,
                attachments = new List<Reward>
                {
                    new Reward { type = "currency", typeId = CoinId, quantity = 5000 },
                    new Reward { type = "item", typeId = 8, quantity = 1 },
                },
            });

            Friends.Add(new Profile { uid = 100002, name = "Mei", avatar = 2, title = 2, exp = 120, level = 8, coin = 82000, giftPoint = 55, vip = 1, country = "HK", lastDateline = now - 600, gameStat = new GameStat { playCount = 300, winCount = 110, loseCount = 185, winStreak = 1, last100WinRate = 38 } });
            Friends.Add(new Profile { uid = 100003, name = "Jack", avatar = 3, title = 0, exp = 40, level = 3, coin = 12000, giftPoint = 4, vip = 0, country = "US", lastDateline = now - 5 * day, gameStat = new GameStat { playCount = 45, winCount = 10, loseCount = 35, last100WinRate = 22 } });
            Others.Add(new Profile { uid = 100004, name = "Lucky", avatar = 4, title = 3, exp = 900, level = 20, coin = 2500000, giftPoint = 400, vip = 3, country = "TW", lastDateline = now - 60, gameStat = new GameStat { playCount = 2400, winCount = 900, loseCount = 1480, winStreak = 5, last100WinRate = 41 } });
            Others.Add(new Profile { uid = 100005, name = "Ming", avatar = 2, title = 1, exp = 500, level = 14, coin = 640000, giftPoint = 150, vip = 2, country = "HK", lastDateline = now - 7200, gameStat = new GameStat { playCount = 1500, winCount = 520, loseCount = 960, winStreak = 0, last100WinRate = 36 } });

            Guilds.Add(new GuildRow { gid = 1, name = "Dragons", introduction = "Play every day.", rank = 1, level = 3, guildCoin = 5200, population = 18, country = "TW", createDateline = now - 90 * day, leaderUid = "100004", leaderProfile = Others[0] });
            Guilds.Add(new GuildRow { gid = 2, name = "Harbour", introduction = "Friendly games.", rank = 2, level = 2, guildCoin = 2100, population = 9, country = "HK", createDateline = now - 40 * day, leaderUid = "100005", leaderProfile = Others[1] });

            StickerSet = 1;
            Stickers.Add(new StickerRow { uid = Player.uid, stickerId = 1, level = 2 });
            Stickers.Add(new StickerRow { uid = Player.uid, stickerId = 2, level = 1 });
            Stickers.Add(new StickerRow { uid = Player.uid, stickerId = 3, level = 1 });
            for (int id = 4; id <= 6; id++) Stickers.Add(new StickerRow { uid = Player.uid, stickerId = id, level = 0 });

            SignInDay = 3;
            SignedToday = false;

            // Missions 1 (play games) and 4 (send a gift) done with their rewards waiting, 2 collected,
            // 3 under way, 5 VIP only.
            Activity = 20;
            Missions.Add(new MissionRow { id = 1, value = 3 });
            Missions.Add(new MissionRow { id = 2, value = 1, collectDateline = now - 3600 });
            Missions.Add(new MissionRow { id = 3, value = 2 });
            Missions.Add(new MissionRow { id = 4, value = 1 });
            Missions.Add(new MissionRow { id = 5, value = 0 });

            // Achievement 1 under way, 2 with its level-1 target reached, 3 not begun.
            Achievements.Add(new AchievementRow { id = 1, level = 0, values = new[] { 5, 0, 0, 0, 0, 0 } });
            Achievements.Add(new AchievementRow { id = 2, level = 1, values = new[] { 10, 50, 0, 0, 0, 0 } });
            Achievements.Add(new AchievementRow { id = 3, level = 0, values = new[] { 0, 0, 0, 0, 0, 0 } });

            int weekStart = now - 2 * day;
            Events.Add(new EventRow { id = "1", typeId = "2", param1 = "0", param2 = "20", startDateline = weekStart.ToString(), endDateline = (weekStart + 7 * day).ToString() });
            Events.Add(new EventRow { id = "2", typeId = "11", param1 = "1000", param2 = "10", startDateline = weekStart.ToString(), endDateline = (weekStart + 7 * day).ToString() });
            Events.Add(new EventRow { id = "3", typeId = "13", param1 = "80", param2 = "0", startDateline = weekStart.ToString(), endDateline = (weekStart + 3 * day).ToString() });
            Events.Add(new EventRow { id = "4", typeId = "9", param1 = "0", param2 = "0", startDateline = weekStart.ToString(), endDateline = (weekStart + 7 * day).ToString() });

            LoginRewardId = 1;
            OnlineRewardLevel = 0;
            Discounts[3] = new[] { 80, 24 };
        }

        public Profile Brief()
        {
            var p = Player;
            return new Profile { uid = p.uid, name = p.name, avatar = p.avatar, title = p.title, exp = p.exp, level = p.level, coin = p.coin, giftPoint = p.giftPoint, vip = p.vip, country = p.country, lastDateline = p.lastDateline, gameStat = p.gameStat };
        }

        /// <summary>The bag as the client reads it (BagItemVo: every field a string).</summary>
        public List<Dictionary<string, string>> BagItems()
        {
            var list = new List<Dictionary<string, string>>();
            foreach (var item in Items)
            {
                if (item.quantity <= 0) continue;
                list.Add(new Dictionary<string, string>
                {
                    { "typeId", item.typeId.ToString() },
                    { "quantity", item.quantity.ToString() },
                    { "createDateline", item.createDateline.ToString() },
                    { "useDateline", item.useDateline.ToString() },
                    { "endDateline", item.endDateline.ToString() },
                });
            }
            return list;
        }

        /// <summary>A section of the config, e.g. Cfg("Product", "list").</summary>
        public JToken Cfg(params string[] path)
        {
            JToken t = Config;
            foreach (var key in path)
            {
                t = t == null ? null : t[key];
            }
            return t;
        }
    }

    /// <summary>userGet's result (UserResResult), less the items that the handler adds.</summary>
    public class Player
    {
        public int uid, avatar, title, exp, level, gem, coin, giftPoint, vip, vipGift, totalPurchaseGem;
        public string name, inviteCode, country;
        public int invitedDateline, monthCardEndDateline, monthCardCollectDateline, registerDateline, lastDateline;
        public List<TitleRow> availableTitle = new List<TitleRow>();
        public GameStat gameStat = new GameStat();
        public Buff buff = new Buff();
        public int todayBankruptcyAidCount;
        public bool inGame;
        public string currentGameHost = "";
        public bool useHighLevelAiAuto;
        /// <summary>Sent by userExchangeToken; loginRewardInfo answers it back.</summary>
        [JsonIgnore] public int timeZoneOffset;
    }

    /// <summary>BriefUserInfoVo.</summary>
    public class Profile
    {
        public int uid, avatar, title, exp, level, coin, giftPoint, vip, lastDateline;
        public string name, country;
        public GameStat gameStat = new GameStat();
    }

    public class GameStat
    {
        public int playCount, winCount, loseCount, drawCount, disconnectCount, winStreak, last100WinRate;
    }

    /// <summary>BuffVo: end datelines of the timed items, and the tips left.</summary>
    public class Buff
    {
        public int doubleExp, countCard, historyRecord, highLevelAiAuto, highLevelAiTips;
    }

    public class TitleRow
    {
        public int title, expireDateline;
    }

    public class ItemRow
    {
        public int typeId, quantity, createDateline, useDateline, endDateline;
    }

    /// <summary>RewardVo.</summary>
    public class Reward
    {
        public string type;
        public int typeId, quantity;
    }

    /// <summary>MailVo.</summary>
    public class MailRow
    {
        public string id, title, content;
        public int createDateline, openDateline, collectDateline;
        public List<Reward> attachments = new List<Reward>();
    }

    /// <summary>FriendInfoInvitation.</summary>
    public class Invitation
    {
        public Profile inviterProfile;
        public int id, inviterUid, inviteeUid, dateline, lastDateline;
        public string status;
    }

    /// <summary>GuildUserInfoResult.</summary>
    public class GuildMember
    {
        public int gid, contribution, totalContribution, joinDateline, exchangeCount;
        public string role = "";
        public List<Profile> requestedGuilds = new List<Profile>();
    }

    /// <summary>GuildInfoProfile.</summary>
    public class GuildRow
    {
        public int gid, rank, level, guildCoin, population, createDateline;
        public string name, introduction, country, leaderUid;
        public Profile leaderProfile;
    }

    /// <summary>StickerInfoVo.</summary>
    public class StickerRow
    {
        public int uid, level, stickerId, upgradeEndDateline;
    }

    /// <summary>TaskVo.</summary>
    public class MissionRow
    {
        public int id, value, collectDateline;
    }

    /// <summary>One achievement: its level and the progress values level_0..level_5.</summary>
    public class AchievementRow
    {
        public int id, level;
        public int[] values = new int[6];
    }

    /// <summary>DailyActivityVo (every field a string).</summary>
    public class EventRow
    {
        public string id, typeId, param1, param2, startDateline, endDateline;
    }
}
