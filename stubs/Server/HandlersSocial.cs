// Plain stand-in for the game's servers: friends, guild, chat and mail (lobby and chat sockets).
// Other players answer at once: an invited player accepts (FRIEND_NEW), a guild's leader accepts the
// player's request (GUILD_ACCEPT, with a welcome mail: MAIL_NEW), and players without a guild ask to
// join a guild the player creates (GUILD_MEMBER_REQUEST); a role change is told too (GUILD_CHANGE_ROLE).
// These pushes follow the reply. A typed push of notification_s GUILD_KICK or GUILD_DISMISS takes the
// player out of the guild first (OnPushed).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class Handlers
    {
        /// <summary>Coins a public chat message costs.</summary>
        private const int PublicMessageCost = 10;

        partial void RegisterSocial()
        {
            S.InitSocial();

            // ---- friends ----
            On(Role.Lobby, "friendRecommend", (s, req) => R(S.Others.Where(p => !S.Invitations.Any(i => i.inviterUid == p.uid)).ToList()));

            On(Role.Lobby, "friendSearch", (s, req) =>
            {
                string value = Str(req, "value").Trim();
                var all = S.Friends.Concat(S.Others);
                if (Str(req, "type") == "uid")
                {
                    return R(all.Where(p => p.uid.ToString() == value).ToList());
                }
                return R(value.Length == 0 ? new List<Profile>() : all.Where(p => p.name.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0).ToList());
            });

            // The invited player accepts at once.
            On(Role.Lobby, "friendInvite", (s, req) =>
            {
                int uid = Int(req, "uid");
                if (S.Friends.Any(p => p.uid == uid)) throw new ServerError("ALREADY_FRIEND", "You are already friends.");
                Profile p2 = S.Others.FirstOrDefault(p => p.uid == uid);
                if (p2 == null) throw new ServerError("USER_NOT_FOUND", "There is no such player.");
                MakeFriend(s, p2);
                return new { };
            });

            On(Role.Lobby, "friendRespondRequest", (s, req) =>
            {
                int id = Int(req, "id");
                Invitation inv = S.Invitations.FirstOrDefault(i => i.id == id);
                if (inv == null) throw new ServerError("INVALID_PARAMS", "There is no such friend request.");
                S.Invitations.Remove(inv);
                if (Str(req, "answer") == "accept")
                {
                    Profile p = S.Others.FirstOrDefault(o => o.uid == inv.inviterUid);
                    if (p != null) MakeFriend(null, p);
                }
                return new { uid = inv.inviterUid };
            });

            On(Role.Lobby, "friendDelete", (s, req) =>
            {
                foreach (string uid in Str(req, "uids").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Profile p = S.Friends.FirstOrDefault(f => f.uid.ToString() == uid.Trim());
                    if (p == null) continue;
                    S.Friends.Remove(p);
                    S.Others.Add(p);
                }
                return new { };
            });

            // ---- guild ----
            On(Role.Lobby, "guildCreate", (s, req) =>
            {
                string name = Str(req, "name").Trim();
                int cost = (int?)S.Cfg("Guild", "create_gem") ?? 0;
                if (S.Membership.gid > 0) throw new ServerError("ALREADY_IN_GUILD", "You are already in a guild.");
                int length = new System.Globalization.StringInfo(name).LengthInTextElements;
                if (length < 5 || length > 20) throw new ServerError("INVALID_PARAMS", "A guild name has 5 to 20 characters.");
                if (S.Guilds.Any(g => g.name.Equals(name, StringComparison.OrdinalIgnoreCase))) throw new ServerError("GUILD_NAME_EXISTS", "That guild name is taken.");
                S.SocialPay(2, cost);
                GuildRow guild = S.NewGuild(name, S.Brief());
                // Players without a guild ask to join.
                foreach (var p in S.Friends.Concat(S.Others).Where(p => S.GuildIdOf(p.uid) == 0).Take(2))
                {
                    S.GuildRequests[guild.gid].Add(new GuildRequestRow { id = S.NextGuildRequestId++, uid = p.uid.ToString(), requestDateline = ServerState.Now(), profile = p });
                }
                Notify(s, "GUILD_MEMBER_REQUEST", new { id = guild.gid });
                return R(new { usedGem = cost, gid = guild.gid });
            });

            On(Role.Lobby, "guildInfo", (s, req) =>
            {
                GuildRow guild = S.GuildOf(Int(req, "gid"));
                if (guild == null) throw new ServerError("GUILD_NOT_FOUND", "There is no such guild.");
                return R(guild);
            });

            On(Role.Lobby, "guildMembers", (s, req) =>
            {
                GuildRow guild = S.GuildOf(Int(req, "gid"));
                if (guild == null) throw new ServerError("GUILD_NOT_FOUND", "There is no such guild.");
                string me = S.Player.uid.ToString();
                return R(S.GuildMembers[guild.gid].Select(m => m.uid != me ? m : new GuildMemberRow
                {
                    uid = me, role = m.role, contribution = S.Membership.contribution, totalContribution = S.Membership.totalContribution, profile = S.Brief(),
                }).ToList());
            });

            On(Role.Lobby, "guildHistory", (s, req) =>
            {
                GuildRow guild = S.GuildOf(Int(req, "gid"));
                return R(guild == null ? new List<GuildHistoryRow>() : S.GuildHistory[guild.gid].AsEnumerable().Reverse().ToList());
            });

            On(Role.Lobby, "guildSearchByCountry", (s, req) => R(S.Guilds.Where(g => g.country == Str(req, "country")).ToList()));

            On(Role.Lobby, "guildSearchByName", (s, req) =>
            {
                string name = Str(req, "name").Trim();
                return R(S.Guilds.Where(g => name.Length > 0 && g.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0).ToList());
            });

            // The guild's leader accepts at once and sends a welcome mail.
            On(Role.Lobby, "guildRequest", (s, req) =>
            {
                GuildRow guild = S.GuildOf(Int(req, "gid"));
                if (guild == null) throw new ServerError("GUILD_NOT_FOUND", "There is no such guild.");
                if (S.Membership.gid > 0) throw new ServerError("ALREADY_IN_GUILD", "You are already in a guild.");
                if (guild.population >= MaxMembers(guild)) throw new ServerError("GUILD_FULL", "The guild is full.");
                S.AddGuildMember(guild, S.Brief(), "member");
                S.AddGuildHistory(guild.gid, "join", S.Player.name, "", guild.name);
                Notify(s, "GUILD_ACCEPT", new { id = guild.gid });
                S.SocialMail("Welcome to " + guild.name, guild.leaderProfile.name + " accepted you into " + guild.name + ".", null);
                Notify(s, "MAIL_NEW", new { });
                return new { };
            });

            On(Role.Lobby, "guildListRequests", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                S.NeedGuildRole(true);
                return R(S.GuildRequests[guild.gid]);
            });

            On(Role.Lobby, "guildAnswerRequest", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                S.NeedGuildRole(true);
                GuildRequestRow request = S.GuildRequests[guild.gid].FirstOrDefault(r => r.id == Int(req, "id"));
                if (request == null) throw new ServerError("INVALID_PARAMS", "There is no such request.");
                if (Str(req, "answer") != "accept")
                {
                    S.GuildRequests[guild.gid].Remove(request);
                    return new { };
                }
                if (S.GuildIdOf(request.profile.uid) > 0)
                {
                    S.GuildRequests[guild.gid].Remove(request);
                    throw new ServerError("ALREADY_IN_GUILD", "That player has joined another guild.");
                }
                if (guild.population >= MaxMembers(guild)) throw new ServerError("GUILD_FULL", "The guild is full.");
                S.AddGuildMember(guild, request.profile, "member");
                S.AddGuildHistory(guild.gid, "join", request.profile.name, "", guild.name);
                return new { };
            });

            On(Role.Lobby, "guildUpdateCountry", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                S.NeedGuildRole(true);
                guild.country = Str(req, "country");
                return new { };
            });

            On(Role.Lobby, "guildUpdateIntroduction", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                S.NeedGuildRole(true);
                string text = Str(req, "introduction");
                if (new System.Globalization.StringInfo(text).LengthInTextElements > 120) throw new ServerError("INVALID_PARAMS", "A declaration has at most 120 characters.");
                guild.introduction = text;
                return new { };
            });

            On(Role.Lobby, "guildKick", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                S.NeedGuildRole(false);
                GuildMemberRow member = S.GuildMembers[guild.gid].FirstOrDefault(m => m.uid == Str(req, "uid"));
                if (member == null || member.role == "leader") throw new ServerError("INVALID_PARAMS", "That player cannot be kicked.");
                S.RemoveGuildMember(guild, member.uid);
                S.AddGuildHistory(guild.gid, "kick", S.Player.name, member.profile.name, "");
                return new { };
            });

            On(Role.Lobby, "guildLeave", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                if (S.Membership.role == "leader") throw new ServerError("GUILD_LEADER_CANNOT_LEAVE", "The leader cannot leave; dismiss the guild instead.");
                S.RemoveGuildMember(guild, S.Player.uid.ToString());
                S.AddGuildHistory(guild.gid, "leave", S.Player.name, "", "");
                return new { };
            });

            On(Role.Lobby, "guildChangeRole", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                S.NeedGuildRole(false);
                string role = Str(req, "role");
                GuildMemberRow member = S.GuildMembers[guild.gid].FirstOrDefault(m => m.uid == Str(req, "uid"));
                if (member == null || member.role == "leader" || (role != "coleader" && role != "member")) throw new ServerError("INVALID_PARAMS", "That role cannot be given.");
                if (member.role != role)
                {
                    S.AddGuildHistory(guild.gid, role == "coleader" ? "promote" : "depromote", S.Player.name, member.profile.name, role);
                    member.role = role;
                }
                Notify(s, "GUILD_CHANGE_ROLE", new { id = guild.gid, uid = member.profile.uid, role = role });
                return new { };
            });

            On(Role.Lobby, "guildDismiss", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                S.NeedGuildRole(false);
                S.DismissGuild(guild);
                return new { };
            });

            // Coins: 1 guild coin per donate_coin_to_1_guild_coin coins; gems count vip_donate_1_gem_to_coin
            // coins each; the contribution is one point per vip_donate_1_gem_to_coin coins.
            On(Role.Lobby, "guildContribute", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                JToken package = S.Cfg("Guild", "contribution_package", "list", "package_" + Int(req, "package"));
                if (package == null) throw new ServerError("INVALID_PARAMS", "There is no such package.");
                int typeId = (int)package["type_id"];
                int quantity = (int)package["quantity"];
                int perGem = (int)S.Cfg("Guild", "vip_donate_1_gem_to_coin");
                if (typeId != ServerState.CoinId && Int(req, "package") >= 3 && S.Player.vip < 4) throw new ServerError("VIP_LEVEL_LOW", "This package opens at VIP 4.");
                S.SocialPay(typeId, quantity);
                int coins = typeId == ServerState.CoinId ? quantity : quantity * perGem;
                int guildCoin = coins / (int)S.Cfg("Guild", "donate_coin_to_1_guild_coin");
                int value = coins / perGem;
                guild.guildCoin += guildCoin;
                S.Membership.contribution += value;
                S.Membership.totalContribution += value;
                S.AddGuildHistory(guild.gid, "contribute", S.Player.name, guildCoin.ToString(), value.ToString());
                S.RankGuilds();
                return new { };
            });

            // The n-th exchange of a day costs n contribution points; members of less than a day cannot.
            On(Role.Lobby, "guildExchangeReward", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                int max = (int)LevelCfg(guild)["max_exchange_reward"];
                int cost = S.Membership.exchangeCount + 1;
                if (ServerState.Now() - S.Membership.joinDateline < 24 * 3600) throw new ServerError("GUILD_JOINED_TODAY", "Members can exchange from their second day.");
                if (S.Membership.exchangeCount >= max) throw new ServerError("GUILD_EXCHANGE_USED", "No exchanges left today.");
                if (S.Membership.contribution < cost) throw new ServerError("NOT_ENOUGH_CONTRIBUTION", "Not enough contribution.");
                var reward = new List<Reward> { new Reward { type = "currency", typeId = ServerState.CoinId, quantity = 1000 * cost } };
                S.Grant(reward);
                S.Membership.contribution -= cost;
                S.Membership.exchangeCount++;
                return R(new { reward = reward, contribution = cost, remainExchangeCount = max - S.Membership.exchangeCount });
            });

            On(Role.Lobby, "guildUpgrade", (s, req) =>
            {
                GuildRow guild = S.PlayersGuild(Int(req, "gid"));
                S.NeedGuildRole(true);
                JToken level = LevelCfg(guild);
                int need = (int)level["upgrade_gc"];
                if (S.Cfg("Guild", "level_list", "level_" + (guild.level + 1)) == null) throw new ServerError("GUILD_MAX_LEVEL", "The guild is at its highest level.");
                if (guild.guildCoin < need) throw new ServerError("NOT_ENOUGH_GUILD_COIN", "Not enough guild coin.");
                guild.guildCoin -= need;
                guild.level++;
                S.AddGuildHistory(guild.gid, "upgrade", guild.level.ToString(), "", "");
                S.RankGuilds();
                return R(new { level = guild.level, guildCoin = guild.guildCoin });
            });

            // ---- chat: echoed to the chat clients; a public message costs coins ----
            On(Role.Chat, "sendMessage", (s, req) =>
            {
                string channel = Str(req, "channel");
                string message = Str(req, "message").Trim();
                if (message.Length == 0 || (channel != "public" && channel != "guild")) throw new ServerError("INVALID_PARAMS", "Nothing to send.");
                if (channel == "guild" && S.Membership.gid == 0) throw new ServerError("NOT_IN_GUILD", "You are not in a guild.");
                if (channel == "public") S.SocialPay(ServerState.CoinId, PublicMessageCost);
                string echo = JsonConvert.SerializeObject(new { channel = channel, message = message, userProfile = S.Brief() });
                After(s, () => m_server.Push(new[] { Role.Chat }, "newMessage_s", echo));
                return new { coin = S.Player.coin };
            });

            // ---- mail ----
            On(Role.Lobby, "mailOpen", (s, req) =>
            {
                MailRow mail = FindMail(Str(req, "id"));
                if (mail.openDateline == 0) mail.openDateline = ServerState.Now();
                return new { };
            });

            On(Role.Lobby, "mailGetAttachment", (s, req) =>
            {
                MailRow mail = FindMail(Str(req, "id"));
                if (mail.attachments.Count == 0 || mail.collectDateline > 0) throw new ServerError("MAIL_NO_ATTACHMENT", "Nothing to take from this mail.");
                S.Grant(mail.attachments);
                mail.collectDateline = ServerState.Now();
                if (mail.openDateline == 0) mail.openDateline = mail.collectDateline;
                return new { };
            });
        }

        /// <summary>A typed push already sent; GUILD_KICK and GUILD_DISMISS take the player out of the guild.</summary>
        public void OnPushed(string action, string payloadJson)
        {
            if (action != "notification_s") return;
            JToken payload;
            try { payload = JToken.Parse(payloadJson); }
            catch (Exception) { return; }
            string name = Str(payload, "name");
            lock (S)
            {
                GuildRow guild = S.GuildOf(S.Membership.gid);
                if (guild == null) return;
                if (name == "GUILD_KICK")
                {
                    S.RemoveGuildMember(guild, S.Player.uid.ToString());
                    S.AddGuildHistory(guild.gid, "kick", guild.leaderProfile.name, S.Player.name, "");
                }
                else if (name == "GUILD_DISMISS")
                {
                    S.DismissGuild(guild);
                }
            }
        }

        /// <summary>Pushes notification_s {name, data} to the player's hall socket once the reply is sent.</summary>
        private void Notify(Session s, string name, object data)
        {
            string json = JsonConvert.SerializeObject(new { name = name, data = data });
            After(s, () => m_server.Push("notification_s", json));
        }

        /// <summary>Runs a push after the reply to the session's request (and after the ones set before).</summary>
        private static void After(Session s, Action push)
        {
            Action before = s.Then;
            s.Then = () =>
            {
                if (before != null) before();
                push();
            };
        }

        /// <summary>The player and p become friends; with a session, p accepted the player's invitation (FRIEND_NEW).</summary>
        private void MakeFriend(Session s, Profile p)
        {
            int max = (int?)S.Cfg("friend", "max") ?? 50;
            if (S.Friends.Count >= max) throw new ServerError("FRIEND_LIST_FULL", "Your friend list is full.");
            S.Others.Remove(p);
            S.Friends.Add(p);
            S.Invitations.RemoveAll(i => i.inviterUid == p.uid);
            if (s != null) Notify(s, "FRIEND_NEW", new { uid = p.uid });
        }

        private JToken LevelCfg(GuildRow guild)
        {
            return S.Cfg("Guild", "level_list", "level_" + guild.level);
        }

        private int MaxMembers(GuildRow guild)
        {
            JToken level = LevelCfg(guild);
            return level == null ? int.MaxValue : (int)level["max_member"];
        }

        private MailRow FindMail(string id)
        {
            MailRow mail = S.Mails.FirstOrDefault(m => m.id == id);
            if (mail == null) throw new ServerError("INVALID_PARAMS", "There is no such mail.");
            return mail;
        }
    }
}
