/*
 * Drives the client's match-server session: it connects and logs in with the user token, joins or
 * leaves a zone's match queue, and turns pushed queue progress, room assignment and queue exit
 * into view notifications. The push handlers are registered in the constructor, so they are bound
 * as soon as the proxy exists. On room assignment the game host is stored in m_gameIp and
 * m_gamePort. After a one-second delay, TryLoginGameServer connects to that host with the same
 * token and requests the game scene.
 */
using UnityEngine;
using System;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using DG.Tweening;
using System.Collections.Generic;

public class LobbyProxy : Proxy, IProxy
{
    public LobbyProxy() : base(NAME)
    {
        RegisterMessage();
    }

    public static new string NAME = "LobbyProxy";

    /// <summary>
    /// Game server host, written by a room assignment or SetGameHost and read by
    /// TryLoginGameServer; until then the fields hold null and 0.
    /// </summary>
    private string m_gameIp;
    private int m_gamePort;

    #region Send

    ~LobbyProxy()
    {
        RemoveMessage();
    }

    /// <summary>
    /// 尝试登录匹配服
    /// </summary>
    public void TryLoginLobbyServer()
    {
        // An existing lobby connection means nothing is sent.
        if (NetHelper.Instance.IsConnected(enServerType.Lobby))
        {
            return;
        }
        LoadingProxy proxy = AppFacade.Instance.RetrieveProxy(LoadingProxy.NAME) as LoadingProxy;
        var lobbyAdd = proxy.ServersCfg.servers.match.address;
        // Expects the address as host:port; a missing colon makes index 1 out of range, and a
        // non-numeric port makes int.Parse throw.
        var serverIpPort = lobbyAdd.Split(':');
        // The connect call returns a bool, and the login request is sent only when it is true.
        var connect = NetHelper.Instance.TcpConnectSync(enServerType.Lobby, serverIpPort[0], int.Parse(serverIpPort[1]));
        if (connect)
        {
            SendLoginQuest();
        }
    }

    /// <summary>
    /// 1.模拟发送登录请求（连接匹配服#1）
    /// </summary>
    public void SendLoginQuest()
    {
        Debug.Log("连接匹配伺服成功");
        // 요청
        UserProxy proxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        UserLoginReq obj = new UserLoginReq();
        obj.token = proxy.Token;
        NetHelper.Instance.Send<UserLoginRes>(enServerType.Lobby, "userLogin", obj, (UserLoginRes res) =>
        {
            Debug.Log("------- 登录匹配伺服成功");

            // user_login_respond is the event name that the waiting popups opened by zone
            // selection and room assignment list in ListenList.
            AppFacade.Instance.SendNotification("view_waiting_noti", "user_login_respond");
        });
    }

    /// <summary>
    /// 2.模拟发送开始匹配的请求
    /// </summary>
    public void SendLobbyQueue(int zone)
    {
        LobbyQueueReq obj = new LobbyQueueReq();
        obj.zone = zone;
        NetHelper.Instance.Send<LobbyQueueRes>(enServerType.Lobby, "queue", obj, (LobbyQueueRes res) =>
        {
            Debug.Log("進入匹配隊列");
        });
    }

    /// <summary>
    /// 3.模拟发送退出匹配的请求
    /// </summary>
    public void SendLobbyQueueExit()
    {
        // Sends no request body; the result only picks the log line, while closing the matching
        // view is left to OnRecvLobbyQueueExit, registered on the same route name.
        NetHelper.Instance.Send<LobbyQueueExitRes>(enServerType.Lobby, "queueExit", null, (LobbyQueueExitRes res) =>
        {
            Debug.Log(res.result ? "退出匹配隊列成功" : "退出匹配隊列失敗");
        });
    }

    /// <summary>
    /// 6.接收 匹配队列出现错误
    /// </summary>
    /// <param name="errorCode"></param>
    void OnRecvLobbyQueueError(string errorCode)
    {
        // Maps the code to text through ErrorUtil and shows it in a message box whose single
        // button only logs.
        UIView.ShowUI<MessageBoxView>(new MessageBoxCallback()
        {
            content = ErrorUtil.GetError(errorCode),
            middleBtnCb = delegate { Debug.Log("click ok"); }
        });
    }

    /// <summary>
    /// 5.模拟接收匹配进度 换人进度条
    /// </summary>
    /// <param name="msg"></param>
    void OnRecvLobbyQueueUpdate(NetMsg msg)
    {
        // The pushed payload is JSON; matchPlayers goes to MatchingMediator, which redraws the
        // seats.
        LobbyQueueUpdateRes obj = JsonUtil.DeserializeJsonToObject<LobbyQueueUpdateRes>(msg.res.payload);
        int matchNum = obj.matchPlayers;
        Debug.Log("獲得匹配進度推送 ： 當前人數 = " + matchNum);
        AppFacade.Instance.SendNotification("view_matching_update_player_num", matchNum);
    }

    /// <summary>
    /// 7.接收 匹配成功  
    /// </summary>
    /// <param name="msg"></param>
    void OnRecvAssignRoom(NetMsg msg)
    {
        //连接游戏服相关操作
        UIView.ShowUI<WaitingView>(new WaitingContent()
        {
            Desc = "正在連接遊戲伺服器...",
            ListenList = { "user_login_respond" }
        });

        Debug.Log("匹配成功");

        LobbyAssignRoomRes obj = JsonUtil.DeserializeJsonToObject<LobbyAssignRoomRes>(msg.res.payload);

        m_gameIp = obj.host.ip;
        m_gamePort = obj.host.port;

        //处理游戏服连接
        var delayTween = DOTween.Sequence();
        // Waits one second through a DOTween sequence, then connects to the stored host and, once
        // its login answers, sends ui_view_goto_game.
        delayTween.PrependInterval(1f);
        delayTween.OnComplete(() => { TryLoginGameServer(delegate
        {
            Debug.Log("------- 登录牌局伺服成功");
            //跳转到游戏界面
            AppFacade.Instance.SendNotification("ui_view_goto_game");
        }); });
    }

    public void SetGameHost(string ip, int port)
    {
        m_gameIp = ip;
        m_gamePort = port;
    }

    public void TryLoginGameServer(LoginCallBack callback)
    {
        // A failed connect only logs and never calls the callback.
        string ip = m_gameIp;
        int port = m_gamePort;

        //同步
        if (NetHelper.Instance.TcpConnectSync(enServerType.Game, ip, port))
        {
            //终于连接成功了，开始登陆
            Debug.Log("正在登陸角色");
            UserProxy proxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            UserLoginReq obj = new UserLoginReq();
            obj.token = proxy.Token;
            NetHelper.Instance.Send<UserLoginRes>(enServerType.Game, "userLogin", obj, (UserLoginRes msg) =>
            {
                // callback may be null; it runs only after the game server answers userLogin.
                if (callback != null)
                {
                    callback();
                }
            });
        }
        else
        {
            Debug.Log("連接失敗");
        }
    }

    /// <summary>
    /// 模拟尝试连接游戏服，不断尝试3次
    /// </summary>
    /// <returns></returns>
    IEnumerator TryConnectGameServer(string ip, int port)
    {
        Debug.LogFormat("開始連接遊戲伺服: {0}:{1}", ip, port);

        // Makes at most three connect attempts and pauses two seconds after each failure; for
        // example, two failures and then a success end after the third try. Three failures end
        // after about six seconds of waiting, because the pause also follows the last attempt.
        int tryConnectCnt = 0;
        int maxTryConnectCnt = 3;
        bool bConnect = false;

        while (true)
        {
            if (bConnect)
            {
                break;
            }

            if (tryConnectCnt >= maxTryConnectCnt)
            {
                break;
            }

            tryConnectCnt++;

            if (NetHelper.Instance.TcpConnectSync(enServerType.Game, ip, port))
            {
                bConnect = true;
            }
            else
            {
                yield return new WaitForSeconds(2f);
            }
        }

        Debug.Log(bConnect ? "連接成功@@!!" : "连接失败");
    }

    #endregion Send

    #region Recv

    /// <summary>
    /// 接收退出匹配队列
    /// </summary>
    /// <param name="msg"></param>
    void OnRecvLobbyQueueExit(NetMsg msg)
    {
        Debug.Log("退出匹配隊列成功");
        // Tells MatchingMediator the exit succeeded so it hides the matching view.
        AppFacade.Instance.SendNotification("view_matching_on_leave_ok");
    }

    #endregion Recv
    #region Register
    void RegisterMessage()
    {
        // Binds pushed lobby routes to handlers; queueComplete_s carries the room assignment.
        NetHelper.Instance.Register(enServerType.Lobby, "queueUpdate_s", OnRecvLobbyQueueUpdate);
        NetHelper.Instance.Register(enServerType.Lobby, "queueComplete_s", OnRecvAssignRoom);
        NetHelper.Instance.Register(enServerType.Lobby, "queueExit", OnRecvLobbyQueueExit);
    }

    void RemoveMessage()
    {
    }

    #endregion Register
}


public class LoginReq
{
    /// <summary>
    /// token
    /// </summary>
    public string token { set; get; }
}

public class LobbyQueueReq
{
    public int zone { get; set; }
}

public class LobbyQueueRes
{
}

public class LobbyAssignRoomVo
{
    public string ip { get; set; }
    public int port { get; set; }
}
public class LobbyAssignRoomRes
{
    public LobbyAssignRoomVo host { get; set; }
}

public class LobbyQueueUpdateRes
{
    public int matchPlayers { get; set; }
}

public class LobbyQueueExitRes
{
    public bool result { get; set; }
}
