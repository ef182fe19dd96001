/*
 * Connects the chat socket, logs in with the user's token, sends chat messages and stores incoming
 * ones. The constructor registers OnChatMessage for server pushes, so each arriving notice is
 * decoded, kept in one of two capped caches by channel and forwarded to the views.
 * ConnectChatServer does nothing unless both LoadingProxy and UserProxy can be retrieved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatProxy : Proxy, IProxy
{
    public static string NAME = "ChatProxy";
    /// <summary>
    /// Both caches hold at most 30 entries, oldest first; CachaMessage drops index 0 when a 31st
    /// arrives.
    /// </summary>
    public List<ChatNoticeRes> GuilidMsgCache;
    public List<ChatNoticeRes> PublicMsgCache;
    /// <summary>
    /// Counts failed connects; it is kept on the instance across calls to ConnectChatServer.
    /// </summary>
    private int m_chatSerrConNum;
    private static MessageBoxMiddleBtnCallback mw;

    public ChatProxy() : base(NAME)
    {
        this.PublicMsgCache = new List<ChatNoticeRes>();
        this.GuilidMsgCache = new List<ChatNoticeRes>();
        this.RegisterMessage();
    }

    ~ChatProxy()
    {
        this.RemoveMessage();
    }

    public void SendMessage(enChatChannel channel, string message)
    {
        ChatMsgReq req = new ChatMsgReq();
        // Every channel other than PUBLIC is sent as guild.
        req.channel = channel != enChatChannel.Public ? "guild" : "public";
        req.message = message;
        NetHelper.Instance.Send(enServerType.Chat, "sendMessage", req,
        new SocketCallBackOne<ChatMsgRes>((ChatMsgRes res) =>
        {
            AppFacade.Instance.SendNotification("view_chat_send_guild_msg_res", res);
            if (channel == enChatChannel.Public)
            {
                // Coins are deducted only when the server replies to a public message, and only
                // from the local user info; the hall view is then told to refresh.
                UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
                userProxy.UserInfo.coin -= 10;
                AppFacade.Instance.SendNotification("ui_VIEW_HALL_UPDATE_INFO");
            }
        }));
    }

    public void ConnectChatServer()
    {
        LoadingProxy proxy = AppFacade.Instance.RetrieveProxy(LoadingProxy.NAME) as LoadingProxy;
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if ((proxy != null) && (userProxy != null))
        {
            // The address is split on the colon; index 0 is used as the host and index 1 is parsed
            // as the port.
            string[] address = proxy.ServersCfg.servers.chat.address.Split(new char[] { ':' });
            bool connected = NetHelper.Instance.TcpConnectSync(enServerType.Chat, address[0], int.Parse(address[1]));
            if (connected)
            {
                Debug.Log("连接聊天服务器成功");
                UserLoginReq req = new UserLoginReq();
                req.token = userProxy.Token;
                // Once the login reply arrives, ChatRobot is called.
                NetHelper.Instance.Send(enServerType.Chat, "userLogin", req, new SocketCallBackOne<UserLoginRes>(delegate (UserLoginRes res) {
                    Debug.Log("------- 登录聊天服务器成功");
                    this.ChatRobot();
                }));
            }
            else if (this.m_chatSerrConNum++ >= 10)
            {
                // The old count is compared before it increments: failures one to ten compare 0 to
                // 9 and retry, and the eleventh failure compares 10 and shows this restart prompt.
                UIHelper.ShowMsgBoxWithMiddleBtn("連接遊戲失敗，請查處網絡連接。", () => MgrHelper.GameMgr.RestartGame());
            }
            else
            {
                Debug.LogFormat("连接聊天服务器失败 {0}", new object[] { this.m_chatSerrConNum });
                // Retries immediately by calling itself, with no delay between attempts.
                this.ConnectChatServer();
            }
        }
    }

    private void OnChatMessage(NetMsg msg)
    {
        // A payload that deserializes to null is ignored.
        ChatNoticeRes notice = JsonUtil.DeserializeJsonToObject<ChatNoticeRes>(msg.res.payload);
        if (notice != null)
        {
            this.CachaMessage(notice);
            AppFacade.Instance.SendNotification("view_chat_notice_message", notice);
            AppFacade.Instance.SendNotification("ui_view_chat_message", new NotiMsgVo(NotiMsgType.Chat, notice.userProfile.name, notice.message));
        }
    }

    private void CachaMessage(ChatNoticeRes res)
    {
        if (res.channel == "public")
        {
            this.PublicMsgCache.Add(res);
            if (this.PublicMsgCache.Count > 30)
            {
                this.PublicMsgCache.RemoveAt(0);
            }
        }
        else
        {
            this.GuilidMsgCache.Add(res);
            if (this.GuilidMsgCache.Count > 30)
            {
                this.GuilidMsgCache.RemoveAt(0);
            }
        }
    }

    private void RegisterMessage()
    {
        // Routes every newMessage_s push from the chat server to OnChatMessage.
        NetHelper.Instance.Register(enServerType.Chat, "newMessage_s", new ProcessNetMessage(this.OnChatMessage));
    }

    private void RemoveMessage()
    {
    }

    private void ChatRobot()
    {
    }
}
