// Plain stand-in for the game's servers: the transport. One HTTP port (config_get and user_get_accounts
// form posts, files under /assets/) and one TCP listener per server role (login, lobby, match, chat,
// game), all on 127.0.0.1. TCP frames are a 4-byte big-endian length and UTF-8 JSON (MsgReq/MsgRes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public enum Role { Login, Lobby, Match, Chat, Game }

    public class StandInServer
    {
        public string HttpUrl { get; private set; }
        public int HttpPort { get; private set; }
        public ServerState State { get; private set; }
        /// <summary>Where requests, replies and pushes are logged; null for silence.</summary>
        public TextWriter Log = Console.Error;
        /// <summary>The folder holding config.json and assets/.</summary>
        public string DataFolder { get; private set; }

        private TcpListener m_http;
        private readonly Dictionary<Role, TcpListener> m_listeners = new Dictionary<Role, TcpListener>();
        private readonly List<Connection> m_connections = new List<Connection>();
        private Handlers m_handlers;
        private volatile bool m_stopped;
        private int m_nextId;

        public static StandInServer Start(int httpPort = 0)
        {
            var server = new StandInServer();
            server.DataFolder = FindDataFolder();
            server.State = new ServerState(JObject.Parse(File.ReadAllText(Path.Combine(server.DataFolder, "config.json"))));
            server.m_handlers = new Handlers(server);
            server.m_http = new TcpListener(IPAddress.Loopback, httpPort);
            server.m_http.Start();
            server.HttpPort = ((IPEndPoint)server.m_http.LocalEndpoint).Port;
            server.HttpUrl = "http://127.0.0.1:" + server.HttpPort + "/";
            server.StartThread(() => server.AcceptLoop(server.m_http, null));
            foreach (Role role in Enum.GetValues(typeof(Role)))
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                server.m_listeners[role] = listener;
                server.StartThread(() => server.AcceptLoop(listener, role));
            }
            return server;
        }

        public int Port(Role role)
        {
            return ((IPEndPoint)m_listeners[role].LocalEndpoint).Port;
        }

        /// <summary>"127.0.0.1:PORT" of a role, as config_get and the game host give it.</summary>
        public string Address(Role role)
        {
            return "127.0.0.1:" + Port(role);
        }

        public void Stop()
        {
            m_stopped = true;
            try { m_http.Stop(); } catch (Exception) { }
            foreach (var listener in m_listeners.Values)
            {
                try { listener.Stop(); } catch (Exception) { }
            }
            lock (m_connections)
            {
                foreach (var c in m_connections) c.Close();
                m_connections.Clear();
            }
        }

        /// <summary>Sends a push to every client connected to the sockets that carry this action, after
        /// the state takes in what it tells (Handlers.OnPushed).</summary>
        public int Push(string action, string payloadJson)
        {
            m_handlers.OnPushed(action, payloadJson);
            lock (State) State.ShopApplyPush(action, payloadJson);
            return Push(PushRoles(action), action, payloadJson);
        }

        public int Push(Role[] roles, string action, string payloadJson)
        {
            string frame = Frame(action, "", string.IsNullOrEmpty(payloadJson) ? "{}" : payloadJson);
            int count = 0;
            foreach (var c in Connections())
            {
                if (Array.IndexOf(roles, c.Session.Role) >= 0 && c.Send(frame)) count++;
            }
            Write("push {0} -> {1} client(s): {2}", action, count, payloadJson);
            return count;
        }

        private static Role[] PushRoles(string action)
        {
            switch (action)
            {
                case "notification_s": return new[] { Role.Lobby };
                case "announcement_s":
                case "userKicked_s": return new[] { Role.Lobby, Role.Game };
                case "newMessage_s": return new[] { Role.Chat };
                case "queueUpdate_s":
                case "queueComplete_s": return new[] { Role.Match };
                case "start_s":
                case "requestMove_s":
                case "moved_s":
                case "allMoved_s":
                case "sendSticker_s":
                case "sendGift_s":
                case "s_use_highLevelAiTips": return new[] { Role.Game };
                default: return (Role[])Enum.GetValues(typeof(Role));
            }
        }

        internal List<Connection> Connections()
        {
            lock (m_connections) return new List<Connection>(m_connections);
        }

        internal void Write(string format, params object[] args)
        {
            var log = Log;
            if (log == null) return;
            string line = "[server] " + string.Format(format, args);
            if (line.Length > 600) line = line.Substring(0, 600) + "...";
            lock (this) log.WriteLine(line);
        }

        private void StartThread(ThreadStart body)
        {
            new Thread(body) { IsBackground = true }.Start();
        }

        private void AcceptLoop(TcpListener listener, Role? role)
        {
            while (!m_stopped)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                if (role == null)
                {
                    StartThread(() => ServeHttp(client));
                }
                else
                {
                    var c = new Connection(client, new Session(role.Value));
                    lock (m_connections) m_connections.Add(c);
                    StartThread(() => ServeSocket(c));
                }
            }
        }

        // ---------------- TCP ----------------

        private void ServeSocket(Connection c)
        {
            Write("{0} client connected", c.Session.Role);
            var stream = c.Client.GetStream();
            var head = new byte[4];
            try
            {
                while (!m_stopped)
                {
                    if (!ReadFully(stream, head, 4)) break;
                    int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    if (len < 0 || len > 64 * 1024 * 1024) break;
                    var body = new byte[len];
                    if (!ReadFully(stream, body, len)) break;
                    OnFrame(c, Encoding.UTF8.GetString(body));
                }
            }
            catch (Exception e)
            {
                if (!m_stopped) Write("{0} connection: {1}", c.Session.Role, e.Message);
            }
            // The client went away (it always closes first); drop our end.
            lock (m_connections) m_connections.Remove(c);
            c.Close();
            Write("{0} client gone", c.Session.Role);
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        private void OnFrame(Connection c, string text)
        {
            JObject msg;
            try { msg = JObject.Parse(text); }
            catch (Exception) { Write("{0}: bad frame {1}", c.Session.Role, text); return; }
            string action = (string)msg["action"] ?? "";
            string messageId = (string)msg["messageId"] ?? "";
            JToken payload = ParsePayload(msg["payload"]);
            if (action != "ping") Write("{0} <- {1} {2}", c.Session.Role, action, payload.ToString(Formatting.None));

            string replyAction = action;
            string replyPayload;
            try
            {
                object result;
                lock (State) result = m_handlers.Handle(c.Session, action, payload);
                var reply = result as Reply;
                if (reply != null)
                {
                    replyAction = reply.Action;
                    result = reply.Payload;
                }
                replyPayload = result as string ?? JsonConvert.SerializeObject(result);
            }
            catch (ServerError e)
            {
                replyPayload = ErrorPayload(e.Code, e.Message);
            }
            catch (Exception e)
            {
                Write("{0} handler failed: {1}", action, e);
                replyPayload = ErrorPayload("SERVER", e.Message);
            }
            if (action != "ping") Write("{0} -> {1} {2}", c.Session.Role, replyAction, replyPayload);
            c.Send(Frame(replyAction, messageId, replyPayload));
            // What the handler left to follow its reply (pushes such as start_s after playerJoin).
            Action then = c.Session.Then;
            c.Session.Then = null;
            if (then != null)
            {
                try { lock (State) then(); }
                catch (Exception e) { Write("{0} after reply failed: {1}", action, e); }
            }
        }

        private static JToken ParsePayload(JToken raw)
        {
            if (raw == null) return JValue.CreateNull();
            if (raw.Type != JTokenType.String) return raw;
            string s = (string)raw;
            if (string.IsNullOrEmpty(s)) return JValue.CreateNull();
            try { return JToken.Parse(s); }
            catch (Exception) { return raw; }
        }

        internal static string ErrorPayload(string code, string message)
        {
            return JsonConvert.SerializeObject(new
            {
                error = new { code = code, message = message, data = new { originalCode = code } }
            });
        }

        internal string Frame(string action, string replyMessageId, string payload)
        {
            return JsonConvert.SerializeObject(new
            {
                action = action,
                messageId = "srv" + Interlocked.Increment(ref m_nextId),
                replyMessageId = replyMessageId,
                payload = payload,
                dateline = ServerState.Now(),
                hash = ""
            });
        }

        // ---------------- HTTP ----------------

        private void ServeHttp(TcpClient client)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    var head = new MemoryStream();
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        head.WriteByte((byte)b);
                        long n = head.Length;
                        if (n >= 4 && EndsWithBlankLine(head)) break;
                        if (n > 65536) return;
                    }
                    string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string[] first = lines[0].Split(' ');
                    if (first.Length < 2) return;
                    string method = first[0];
                    string target = first[1];
                    int length = 0;
                    foreach (var line in lines)
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                        {
                            int.TryParse(line.Substring(colon + 1).Trim(), out length);
                        }
                    }
                    var body = new byte[length];
                    if (!ReadFully(stream, body, length)) return;

                    int status = 200;
                    string type = "application/json; charset=utf-8";
                    byte[] answer;
                    string path = Uri.UnescapeDataString(target.Split('?')[0]);
                    if (method == "POST")
                    {
                        answer = Encoding.UTF8.GetBytes(OnPost(ParseForm(Encoding.UTF8.GetString(body))));
                    }
                    else if ((method == "GET" || method == "HEAD") && path.StartsWith("/assets/"))
                    {
                        string root = Path.GetFullPath(Path.Combine(DataFolder, "assets")) + Path.DirectorySeparatorChar;
                        string file = Path.GetFullPath(Path.Combine(root, path.Substring("/assets/".Length)));
                        type = "application/octet-stream";
                        if (file.StartsWith(root) && File.Exists(file))
                        {
                            answer = File.ReadAllBytes(file);
                        }
                        else
                        {
                            status = 404;
                            answer = Encoding.UTF8.GetBytes("not found");
                        }
                        Write("http GET {0} -> {1}", path, status);
                    }
                    else
                    {
                        status = 404;
                        answer = Encoding.UTF8.GetBytes("not found");
                    }
                    string header = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n"
                        + "Content-Type: " + type + "\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n";
                    var h = Encoding.ASCII.GetBytes(header);
                    stream.Write(h, 0, h.Length);
                    if (method != "HEAD") stream.Write(answer, 0, answer.Length);
                    stream.Flush();
                }
            }
            catch (Exception e)
            {
                if (!m_stopped) Write("http: {0}", e.Message);
            }
        }

        private static bool EndsWithBlankLine(MemoryStream s)
        {
            var buf = s.GetBuffer();
            long n = s.Length;
            return buf[n - 4] == '\r' && buf[n - 3] == '\n' && buf[n - 2] == '\r' && buf[n - 1] == '\n';
        }

        private static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>();
            foreach (var pair in body.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                form[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return form;
        }

        /// <summary>The HttpBaseRes envelope; its Payload is a JSON string {"Data": ...}.</summary>
        private string OnPost(Dictionary<string, string> form)
        {
            string action;
            string payload;
            form.TryGetValue("action", out action);
            form.TryGetValue("payload", out payload);
            Write("http <- {0} {1}", action, payload);
            object data;
            lock (State) data = m_handlers.HandleHttp(action ?? "", ParsePayload(payload));
            string answer;
            if (data == null)
            {
                answer = JsonConvert.SerializeObject(new { Result = false, Code = "UNKNOWN_ACTION", Time = ServerState.Now(), Hash = "", Payload = "{}" });
            }
            else
            {
                answer = JsonConvert.SerializeObject(new
                {
                    Result = true,
                    Code = "",
                    Time = ServerState.Now(),
                    Hash = "",
                    Payload = JsonConvert.SerializeObject(new { Data = data })
                });
            }
            Write("http -> {0}", answer);
            return answer;
        }

        /// <summary>The output folder (config.json and assets/ are copied there), else this source folder.</summary>
        private static string FindDataFolder([CallerFilePath] string sourceFile = "")
        {
            string built = AppContext.BaseDirectory;
            if (File.Exists(Path.Combine(built, "config.json"))) return built;
            return Path.GetDirectoryName(sourceFile);
        }
    }

    /// <summary>One client of a role's socket, with what the server knows of it.</summary>
    public class Session
    {
        public readonly Role Role;
        public string Token;
        public int Uid;
        /// <summary>Set by a handler: runs once its reply is sent.</summary>
        public Action Then;

        public Session(Role role)
        {
            Role = role;
        }
    }

    public class Connection
    {
        public readonly TcpClient Client;
        public readonly Session Session;
        private bool m_closed;

        public Connection(TcpClient client, Session session)
        {
            Client = client;
            Session = session;
        }

        public bool Send(string json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json);
            byte[] frame = new byte[4 + body.Length];
            frame[0] = (byte)(body.Length >> 24);
            frame[1] = (byte)(body.Length >> 16);
            frame[2] = (byte)(body.Length >> 8);
            frame[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, frame, 4, body.Length);
            lock (this)
            {
                if (m_closed) return false;
                try
                {
                    Client.GetStream().Write(frame, 0, frame.Length);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public void Close()
        {
            lock (this)
            {
                m_closed = true;
                try { Client.Close(); } catch (Exception) { }
            }
        }
    }

    /// <summary>A reply under another action than the request's (userLogin answers "user_login_respond").</summary>
    public class Reply
    {
        public readonly string Action;
        public readonly object Payload;

        public Reply(string action, object payload)
        {
            Action = action;
            Payload = payload;
        }
    }

    /// <summary>Thrown by a handler: the reply becomes {"error":{code,message,data:{originalCode}}}.</summary>
    public class ServerError : Exception
    {
        public readonly string Code;

        public ServerError(string code, string message) : base(message)
        {
            Code = code;
        }
    }
}
