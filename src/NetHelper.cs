/*
 * Routes all socket traffic through three SocketMgr instances, one each for chat, hall and game.
 * Every public method switches on enServerType, and Game and Lobby share the game manager, so
 * connections, handlers and messages for both go to one socket. The lazily created singleton
 * starts in online mode. Update ticks all three managers, and Disconnect closes all three. Unknown
 * server types fall through: queries return false and actions do nothing.
 */
using System;
using System.Net.Sockets;

public class NetHelper
{
    private static NetHelper m_instance = null;

    private SocketMgr ChatSocketMgr { get; set; }
    private SocketMgr HallSocketMgr { get; set; }  //Lobby大廳
    private SocketMgr GameSocketMgr { get; set; }  //三國/老虎機
    
    NetHelper ()
    {
        ChatSocketMgr = new SocketMgr ();
        HallSocketMgr = new SocketMgr ();
        GameSocketMgr = new SocketMgr ();

        // Every instance starts online; SetModel can later switch only the game socket to single
        // play.
        SetModel (enGameModel.enOnlineGame);
    }

    /// <summary>
    /// 设置游戏模式
    /// </summary>
    /// <param name="model"></param>
    public void SetModel (enGameModel model)
    {
        // In single mode only the game socket queue changes; chat and hall stay online in both
        // branches.
        if (model == enGameModel.enOnlineGame) 
        { //联网
            ChatSocketMgr.SetSocketQueue (enGameModel.enOnlineGame);
            HallSocketMgr.SetSocketQueue (enGameModel.enOnlineGame);
            GameSocketMgr.SetSocketQueue (enGameModel.enOnlineGame);

        } else 
        { //单机
            ChatSocketMgr.SetSocketQueue(enGameModel.enOnlineGame);
            HallSocketMgr.SetSocketQueue(enGameModel.enOnlineGame);
            GameSocketMgr.SetSocketQueue(enGameModel.enSingleGame);
        }
    }

    public static NetHelper Instance
    {
        get
        {
            // Created on first access, which also runs the constructor's SetModel call.
            if(m_instance == null)
            {
                m_instance = new NetHelper();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 网络连接(默认)
    /// </summary>
    public bool IsConnected(enServerType server)
    {
        switch (server) 
        {
        case enServerType.Game:
        case enServerType.Lobby:
            // Lobby shares the game socket. The server type is still forwarded along with the
            // query.
            return GameSocketMgr.IsConnected (server);
        case enServerType.Hall:
            return HallSocketMgr.IsConnected (server);
        case enServerType.Chat:
            return ChatSocketMgr.IsConnected (server);
        default: 
            return false;
        }
    }

    public bool IsLogined(enServerType server)
    {

        switch (server)
        {
            case enServerType.Game:
            case enServerType.Lobby:
                return GameSocketMgr.IsLogined(server);
            case enServerType.Hall:
                return HallSocketMgr.IsLogined(server);
            case enServerType.Chat:
                return ChatSocketMgr.IsLogined(server);
            default:
                return false;
        }
    }

    /// <summary>
    /// Same routing as above, with ip and port also passed to the chosen manager.
    /// </summary>
    public bool IsConnected(enServerType server, string ip, int port)
    {
        switch (server) 
        {
        case enServerType.Game:
        case enServerType.Lobby:
            return GameSocketMgr.IsConnected (server, ip, port);
        case enServerType.Hall:
            return HallSocketMgr.IsConnected (server, ip, port);
        case enServerType.Chat:
            return ChatSocketMgr.IsConnected (server, ip, port);
        default: 
            return false;
        }
    }

    /// <summary>
    /// Tcp连接(异步)
    /// </summary>
    /// <param name="server">server.</param>
    /// <param name="ip">Ip.</param>
    /// <param name="port">Port.</param>
    public void TcpConnectAsync(enServerType server, string ip, int port)
    {
        // An unknown type is ignored, with no connection attempt and no error.
        switch (server) 
        {
        case enServerType.Game:
        case enServerType.Lobby:
            GameSocketMgr.BeginConnect (server, ip, port);
            break;
        case enServerType.Hall:
            HallSocketMgr.BeginConnect (server, ip, port);
            break;
        case enServerType.Chat:
            ChatSocketMgr.BeginConnect (server, ip, port);
            break;
        }
    }

    /// <summary>
    /// Tcp连接(同步)
    /// </summary>
    /// <returns><c>true</c>, if connect was tcped, <c>false</c> otherwise.</returns>
    /// <param name="server">Server.</param>
    /// <param name="ip">Ip.</param>
    /// <param name="port">Port.</param>
    public bool TcpConnectSync(enServerType server, string ip, int port)
    {
        // Returns the chosen manager's Connect result; unknown types return false without trying.
        switch (server) 
        {
        case enServerType.Game:
        case enServerType.Lobby:
            return GameSocketMgr.Connect (server, ip, port);
        case enServerType.Hall:
            return HallSocketMgr.Connect (server, ip, port);
        case enServerType.Chat:
            return ChatSocketMgr.Connect (server, ip, port);
        default: 
            return false;
        }
    }

    #region 网络函数
    /// <summary>
    /// Send the specified server, action and payload.
    /// </summary>
    /// <param name="server">Server.</param>
    /// <param name="action">Action.</param>
    /// <param name="payload">Payload.</param>
    public string Send(enServerType server, string action, object payload)
    {
        // No reply id is generated here, so the returned id is empty and no callback is tied to
        // this send.
        string msgId = string.Empty;

        switch (server)
        {
            case enServerType.Game:
            case enServerType.Lobby:
                GameSocketMgr.SendMessage(action, msgId, payload);
            break;
            case enServerType.Hall:
                HallSocketMgr.SendMessage(action, msgId, payload);
            break;
            case enServerType.Chat:
                ChatSocketMgr.SendMessage(action, msgId, payload);
            break;
        }
        return msgId;
    }

    /// <summary>
    /// Send the specified Server, action, Payload and callback.
    /// </summary>
    /// <param name="server">Server.</param>
    /// <param name="action">Action.</param>
    /// <param name="payload">Payload.</param>
    /// <param name="callback">Callback.</param>
    /// <typeparam name="T1">The 1st type parameter.</typeparam>
    /// <typeparam name="T2">The 2nd type parameter.</typeparam>
    public string Send<T1, T2>(enServerType server, string action, T2 payload, SocketCallBack<T1, T2> callback) where T1 : class
    {
        // Each call generates a fresh id from RandomUtil. The id is passed to the socket manager
        // with the callback and returned, so callers can relate a reply to this request.
        string msgId = RandomUtil.MsgRandonCode();

        switch (server)
        {
            case enServerType.Game:
            case enServerType.Lobby:
                GameSocketMgr.SendMessage<T1, T2>(action, msgId, payload, callback);
            break;
            case enServerType.Hall:
                HallSocketMgr.SendMessage<T1, T2>(action, msgId, payload, callback);
            break;
            case enServerType.Chat:
                ChatSocketMgr.SendMessage<T1, T2>(action, msgId, payload, callback);
            break;
        }
        return msgId;
    }

    /// <summary>
    /// Send the specified Server, action, Payload and callback.
    /// </summary>
    /// <param name="server">Server.</param>
    /// <param name="action">Action.</param>
    /// <param name="payload">Payload.</param>
    /// <param name="callback">Callback.</param>
    /// <typeparam name="T1">The 1st type parameter.</typeparam>
    public string Send<T1>(enServerType server, string action, object payload, SocketCallBackOne<T1> callback) where T1 : class
    {
        string msgId = RandomUtil.MsgRandonCode();

        switch (server)
        {
            case enServerType.Game:
            case enServerType.Lobby:
                GameSocketMgr.SendMessage<T1>(action, msgId, payload, callback);
            break;
            case enServerType.Hall:
                HallSocketMgr.SendMessage<T1>(action, msgId, payload, callback);
            break;
            case enServerType.Chat:
                ChatSocketMgr.SendMessage<T1>(action, msgId, payload, callback);
            break;
        }

        return msgId;
    }

    /// <summary>
    /// Send the specified Server, action, Payload,MsgId and callback.
    /// </summary>
    /// <param name="server">Server.</param>
    /// <param name="action">Action.</param>
    /// <param name="payload">Payload.</param>
    /// <param name="msgId">msgId</param>
    /// <param name="callback">Callback.</param>
    /// <typeparam name="T1">The 1st type parameter.</typeparam>
    public string Send<T1>(enServerType server, string action, object payload, string msgId, SocketCallBackOne<T1> callback) where T1 : class
    {
        // The caller's id is used as given and returned unchanged, for requests that must keep an
        // id they already hold.
        switch (server)
        {
            case enServerType.Game:
            case enServerType.Lobby:
                GameSocketMgr.SendMessage<T1>(action, msgId, payload, callback);
            break;
            case enServerType.Hall:
                HallSocketMgr.SendMessage<T1>(action, msgId, payload, callback);
            break;
            case enServerType.Chat:
                ChatSocketMgr.SendMessage<T1>(action, msgId, payload, callback);
            break;
        }

        return msgId;
    }

    /// <summary>
    /// Register the specified server, action and callback.
    /// </summary>
    /// <param name="server">Server.</param>
    /// <param name="action">Action.</param>
    /// <param name="callback">Callback.</param>
    public void Register(enServerType server, string action, ProcessNetMessage callback)
    {
        // Game and Lobby register into the same manager, so one action name registered for either
        // type goes to that single manager.
        switch (server)
        {
            case enServerType.Game:
            case enServerType.Lobby:
                GameSocketMgr.RegisterMessage(action, callback);
            break;
            case enServerType.Hall:
                HallSocketMgr.RegisterMessage(action, callback);
            break;
            case enServerType.Chat:
                ChatSocketMgr.RegisterMessage(action, callback);
            break;
        }
    }

    /// <summary>
    /// Registers the error.
    /// </summary>
    /// <param name="server">Server.</param>
    /// <param name="action">Action.</param>
    /// <param name="callback">Callback.</param>
    public void RegisterError(enServerType server, string action, ProcessNetErrorMessage callback)
    {
        // Error handlers follow the same routing as Register, with Game and Lobby sharing one
        // manager.
        switch (server)
        {
            case enServerType.Game:
            case enServerType.Lobby:
                GameSocketMgr.RegisterErrorMessage(action, callback);
            break;
            case enServerType.Hall:
                HallSocketMgr.RegisterErrorMessage(action, callback);
            break;
            case enServerType.Chat:
                ChatSocketMgr.RegisterErrorMessage(action, callback);
            break;
        }
    }

    /// <summary>
    /// Remove the specified server and action.
    /// </summary>
    /// <param name="server">Server.</param>
    /// <param name="action">Action.</param>
    public void Remove(enServerType server, string action)
    {
        // Removes handlers by action name on the routed manager. For Game or Lobby, this affects
        // the shared game manager.
        switch (server)
        {
            case enServerType.Game:
            case enServerType.Lobby:
                GameSocketMgr.RemoveMessage(action);
            break;
            case enServerType.Hall:
                HallSocketMgr.RemoveMessage(action);
            break;
            case enServerType.Chat:
                ChatSocketMgr.RemoveMessage(action);
            break;
        }
    }

    /// <summary>
    /// Ons the message.
    /// </summary>
    /// <param name="server">Server.</param>
    /// <param name="msg">Message.</param>
    public void OnCallBack(enServerType server, NetMsg msg)
    {
        // Passes an incoming message to the manager for its server type.
        switch (server)
        {
            case enServerType.Game:
            case enServerType.Lobby:
                GameSocketMgr.OnCallBack(msg);
                break;
            case enServerType.Hall:
                HallSocketMgr.OnCallBack(msg);
                break;
            case enServerType.Chat:
                ChatSocketMgr.OnCallBack(msg);
                break;
        }
    }

    /// <summary>
    /// 心跳更新
    /// </summary>
    public void Update()
    {
        // Advances all three managers each time it is called, in the order game, hall, chat.
        GameSocketMgr.Update();
        HallSocketMgr.Update ();
        ChatSocketMgr.Update ();
    }

    public void Disconnect()
    {
        // Closes every connection, including the socket shared by Game and Lobby. RestartGame
        // calls this before reloading the scene.
        ChatSocketMgr.Disconnect();
        HallSocketMgr.Disconnect ();
        GameSocketMgr.Disconnect ();
    }

    ~NetHelper()
    {
        ChatSocketMgr = null;
        HallSocketMgr = null;
        GameSocketMgr = null;
    }
    #endregion
}
