// Plain stand-in for the game's servers: the action table, the HTTP actions and the logins.
// Each Handlers*.cs file registers one area's actions with On(role, action, handler). A handler gets
// the session and the request payload (parsed JSON, null for "null") and returns the reply payload
// object (serialized to the payload string), a Reply to answer under another action, or throws
// ServerError for an error reply.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public delegate object Handler(Session session, JToken req);

    public partial class Handlers
    {
        private readonly StandInServer m_server;
        private readonly Dictionary<string, Handler>[] m_table;
        private readonly Dictionary<string, Func<JToken, object>> m_http = new Dictionary<string, Func<JToken, object>>();

        private ServerState S
        {
            get { return m_server.State; }
        }

        public Handlers(StandInServer server)
        {
            m_server = server;
            m_table = new Dictionary<string, Handler>[Enum.GetValues(typeof(Role)).Length];
            for (int i = 0; i < m_table.Length; i++) m_table[i] = new Dictionary<string, Handler>();
            RegisterLogin();
            RegisterHall();
            RegisterGame();
            RegisterShop();
            RegisterBoon();
            RegisterSocial();
            RegisterProfile();
        }

        public void On(Role role, string action, Handler handler)
        {
            m_table[(int)role][action] = handler;
        }

        public object Handle(Session session, string action, JToken req)
        {
            Handler handler;
            if (!m_table[(int)session.Role].TryGetValue(action, out handler))
            {
                m_server.Write("no handler for {0} on the {1} socket", action, session.Role);
                throw new ServerError("UNKNOWN_ACTION", "The stand-in server does not answer " + action + " yet.");
            }
            return handler(session, req);
        }

        /// <summary>The Data of an HTTP action, or null when the action is unknown.</summary>
        public object HandleHttp(string action, JToken req)
        {
            Func<JToken, object> handler;
            return m_http.TryGetValue(action, out handler) ? handler(req) : null;
        }

        /// <summary>The usual reply payload shape {"result": ...}.</summary>
        private static object R(object result)
        {
            return new { result = result };
        }

        private static int Int(JToken req, string key, int fallback = 0)
        {
            JToken t = req != null && req.Type == JTokenType.Object ? req[key] : null;
            if (t == null || t.Type == JTokenType.Null) return fallback;
            int v;
            return int.TryParse(t.ToString(), out v) ? v : fallback;
        }

        private static string Str(JToken req, string key, string fallback = "")
        {
            JToken t = req != null && req.Type == JTokenType.Object ? req[key] : null;
            return t == null || t.Type == JTokenType.Null ? fallback : t.ToString();
        }

        // Each area's handlers, in a file of its own (HandlersGame.cs, HandlersShop.cs ...).
        partial void RegisterGame();
        partial void RegisterShop();
        partial void RegisterBoon();
        partial void RegisterSocial();
        partial void RegisterProfile();

        private void RegisterLogin()
        {
            // HTTP: LoadingProxy's config_get gives the socket addresses and the asset URL.
            m_http["config_get"] = req => new
            {
                config = new
                {
                    servers = new
                    {
                        login = new { address = m_server.Address(Role.Login) },
                        lobby = new { address = m_server.Address(Role.Lobby) },
                        match = new { address = m_server.Address(Role.Match) },
                        chat = new { address = m_server.Address(Role.Chat) },
                    },
                    asset = m_server.HttpUrl + "assets/",
                }
            };
            // HTTP: LoginScene's account list; the scene skips an account with no access token.
            m_http["user_get_accounts"] = req => new { accounts = S.Accounts };

            foreach (Role role in Enum.GetValues(typeof(Role)))
            {
                On(role, "ping", (s, req) => new Reply("pong", "{}"));
            }

            // Login server: the SDK access token for a session token (GameLoginReq -> r:{token}); the
            // account of that access token becomes the player.
            On(Role.Login, "userExchangeToken", (s, req) =>
            {
                Account account = S.Accounts.FirstOrDefault(a => a.access_token != null && a.access_token == Str(req, "value"));
                if (account == null) throw new ServerError("INVALID_PARAMS", "No account has this access token.");
                S.Player = S.Players[int.Parse(account.uid)];
                S.Player.timeZoneOffset = Int(req, "timeZoneOffset");
                string token = "tok-" + S.Player.uid + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                S.Tokens[token] = S.Player.uid;
                s.Token = token;
                s.Uid = S.Player.uid;
                return R(new { token = token });
            });

            // Every other server starts with userLogin{token}. The reply goes out as "user_login_respond",
            // the action every waiting screen listens for.
            foreach (Role role in new[] { Role.Lobby, Role.Match, Role.Game, Role.Chat })
            {
                On(role, "userLogin", (s, req) =>
                {
                    s.Token = Str(req, "token");
                    int uid;
                    s.Uid = S.Tokens.TryGetValue(s.Token, out uid) ? uid : S.Player.uid;
                    if (s.Role == Role.Lobby) S.Player.lastDateline = ServerState.Now();
                    return new Reply("user_login_respond", new { token = s.Token });
                });
            }
        }
    }
}
