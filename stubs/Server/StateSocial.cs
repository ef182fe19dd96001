// Plain stand-in for the game's servers: the social state (friends, guilds, chat, mail). The guild
// members, history and join requests of every guild, the players the server knows, and the rules
// the social handlers share: joining and leaving a guild, mails, and prices paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StubServer
{
    public partial class ServerState
    {
        /// <summary>Members of each guild by gid (uid a string, as the client reads it).</summary>
        public Dictionary<int, List<GuildMemberRow>> GuildMembers = new Dictionary<int, List<GuildMemberRow>>();
        /// <summary>History of each guild by gid, oldest first.</summary>
        public Dictionary<int, List<GuildHistoryRow>> GuildHistory = new Dictionary<int, List<GuildHistoryRow>>();
        /// <summary>Join requests waiting in each guild by gid.</summary>
        public Dictionary<int, List<GuildRequestRow>> GuildRequests = new Dictionary<int, List<GuildRequestRow>>();
        public int NextGuildRequestId = 1;

        /// <summary>The social rows the other players start with: four more players, the guilds'
        /// members and history, and one friend request to the player.</summary>
        public void InitSocial()
        {
            int now = Now();
            int day = 24 * 3600;
            Others.Add(new Profile { uid = 100006, name = "Nana", avatar = 3, title = 1, exp = 200, level = 11, coin = 150000, giftPoint = 60, vip = 1, country = "TW", lastDateline = now - 300, gameStat = new GameStat { playCount = 600, winCount = 210, loseCount = 380, last100WinRate = 37 } });
            Others.Add(new Profile { uid = 100007, name = "Kai", avatar = 1, title = 0, exp = 80, level = 6, coin = 30000, giftPoint = 12, vip = 0, country = "US", lastDateline = now - 3 * day, gameStat = new GameStat { playCount = 90, winCount = 30, loseCount = 58, last100WinRate = 33 } });
            Others.Add(new Profile { uid = 100008, name = "Lin", avatar = 4, title = 2, exp = 400, level = 16, coin = 420000, giftPoint = 90, vip = 2, country = "TW", lastDateline = now - 1800, gameStat = new GameStat { playCount = 1100, winCount = 400, loseCount = 690, last100WinRate = 39 } });
            Others.Add(new Profile { uid = 100009, name = "Ann", avatar = 2, title = 0, exp = 150, level = 9, coin = 64000, giftPoint = 20, vip = 0, country = "HK", lastDateline = now - day, gameStat = new GameStat { playCount = 240, winCount = 80, loseCount = 155, last100WinRate = 31 } });

            SeedGuild(Guilds[0], now - 90 * day, Others[0], new[] { Others[2], Others[4] });
            SeedGuild(Guilds[1], now - 40 * day, Others[1], new[] { Others[5] });
            GuildMembers[Guilds[0].gid][1].role = "coleader";

            Invitations.Add(new Invitation { id = 1, inviterUid = Others[3].uid, inviteeUid = Player.uid, inviterProfile = Others[3], dateline = now - 3600, lastDateline = now - 3600, status = "pending" });
        }

        private void SeedGuild(GuildRow guild, int created, Profile leader, Profile[] members)
        {
            GuildMembers[guild.gid] = new List<GuildMemberRow>();
            GuildHistory[guild.gid] = new List<GuildHistoryRow>();
            GuildRequests[guild.gid] = new List<GuildRequestRow>();
            AddGuildMember(guild, leader, "leader", created);
            AddGuildHistory(guild.gid, "create", guild.name, Cfg("Guild", "create_gem").ToString(), "", created);
            foreach (var p in members)
            {
                AddGuildMember(guild, p, "member", created + 3600);
                AddGuildHistory(guild.gid, "join", p.name, "", guild.name, created + 3600);
            }
        }

        /// <summary>A new level-1 guild in the leader's country, led by leader.</summary>
        public GuildRow NewGuild(string name, Profile leader)
        {
            var guild = new GuildRow
            {
                gid = Guilds.Select(g => g.gid).DefaultIfEmpty(0).Max() + 1, name = name, introduction = "", level = 1,
                country = leader.country, createDateline = Now(), leaderUid = leader.uid.ToString(), leaderProfile = leader,
            };
            Guilds.Add(guild);
            GuildMembers[guild.gid] = new List<GuildMemberRow>();
            GuildHistory[guild.gid] = new List<GuildHistoryRow>();
            GuildRequests[guild.gid] = new List<GuildRequestRow>();
            AddGuildMember(guild, leader, "leader");
            AddGuildHistory(guild.gid, "create", guild.name, Cfg("Guild", "create_gem").ToString(), "");
            RankGuilds();
            return guild;
        }

        public GuildRow GuildOf(int gid)
        {
            return Guilds.FirstOrDefault(g => g.gid == gid);
        }

        /// <summary>The player's guild; throws when the player is not in guild gid.</summary>
        public GuildRow PlayersGuild(int gid)
        {
            var guild = GuildOf(gid);
            if (guild == null || Membership.gid != gid)
            {
                throw new ServerError("NOT_IN_GUILD", "You are not a member of this guild.");
            }
            return guild;
        }

        /// <summary>Throws unless the player is the guild's leader (or coleader when allowed).</summary>
        public void NeedGuildRole(bool coleaderToo)
        {
            if (Membership.role != "leader" && !(coleaderToo && Membership.role == "coleader"))
            {
                throw new ServerError("GUILD_NO_RIGHT", "Only the guild's leader can do this.");
            }
        }

        /// <summary>The gid of a player's guild, 0 for none.</summary>
        public int GuildIdOf(int uid)
        {
            if (uid == Player.uid) return Membership.gid;
            foreach (var pair in GuildMembers)
            {
                if (pair.Value.Any(m => m.uid == uid.ToString())) return pair.Key;
            }
            return 0;
        }

        public void AddGuildHistory(int gid, string action, string param1, string param2, string param3, int dateline = 0)
        {
            GuildHistory[gid].Add(new GuildHistoryRow { action = action, param1 = param1, param2 = param2, param3 = param3, dateline = dateline == 0 ? Now() : dateline });
        }

        /// <summary>Adds a member; the player's membership follows when the member is the player.</summary>
        public void AddGuildMember(GuildRow guild, Profile p, string role, int joined = 0)
        {
            GuildMembers[guild.gid].Add(new GuildMemberRow { uid = p.uid.ToString(), role = role, profile = p });
            guild.population = GuildMembers[guild.gid].Count;
            GuildRequests[guild.gid].RemoveAll(r => r.uid == p.uid.ToString());
            if (p.uid == Player.uid)
            {
                Membership = new GuildMember { gid = guild.gid, role = role, joinDateline = joined == 0 ? Now() : joined };
                foreach (var requests in GuildRequests.Values) requests.RemoveAll(r => r.uid == p.uid.ToString());
            }
        }

        public void RemoveGuildMember(GuildRow guild, string uid)
        {
            GuildMembers[guild.gid].RemoveAll(m => m.uid == uid);
            guild.population = GuildMembers[guild.gid].Count;
            if (uid == Player.uid.ToString())
            {
                Membership = new GuildMember();
            }
        }

        public void DismissGuild(GuildRow guild)
        {
            foreach (var m in GuildMembers[guild.gid].ToList()) RemoveGuildMember(guild, m.uid);
            Guilds.Remove(guild);
            GuildMembers.Remove(guild.gid);
            GuildHistory.Remove(guild.gid);
            GuildRequests.Remove(guild.gid);
            RankGuilds();
        }

        /// <summary>Guild ranks follow the guild coin.</summary>
        public void RankGuilds()
        {
            int rank = 1;
            foreach (var g in Guilds.OrderByDescending(g => g.guildCoin)) g.rank = rank++;
        }

        /// <summary>A new mail to the player; returns it.</summary>
        public MailRow SocialMail(string title, string content, List<Reward> attachments)
        {
            int id = Mails.Select(m => int.TryParse(m.id, out int n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
            var mail = new MailRow { id = id.ToString(), title = title, content = content, createDateline = Now(), attachments = attachments ?? new List<Reward>() };
            Mails.Add(mail);
            return mail;
        }

        /// <summary>Pays a price in coins (typeId 1) or gems (2); throws when the player has too few.</summary>
        public void SocialPay(int typeId, int quantity)
        {
            if (typeId == CoinId)
            {
                if (Player.coin < quantity) throw new ServerError("NOT_ENOUGH_COIN", "Not enough coins.");
                Player.coin -= quantity;
            }
            else
            {
                if (Player.gem < quantity) throw new ServerError("NOT_ENOUGH_GEM", "Not enough gems.");
                Player.gem -= quantity;
            }
        }
    }

    /// <summary>GuildMemberVo.</summary>
    public class GuildMemberRow
    {
        public string uid, role;
        public int contribution, totalContribution;
        public Profile profile;
    }

    /// <summary>GuildHistoryVo.</summary>
    public class GuildHistoryRow
    {
        public string action, param1, param2, param3;
        public int dateline;
    }

    /// <summary>GuildRequestVo.</summary>
    public class GuildRequestRow
    {
        public int id, requestDateline;
        public string uid;
        public Profile profile;
    }
}
