using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

//單一socket
//需要区分游戏的网络通信以及聊天等网络通信
public delegate void SocketCallBack<T1, in T2>(T1 res, T2 req) where T1 : class;
public delegate void SocketCallBackOne<T1>(T1 res) where T1 : class;

public class SocketMgr
{
    private SocketQueue socketQueue;
    private SocketClient m_socketClient;
    private string m_ip = string.Empty;
    private enSocketState m_socketState;
    private Queue<KeyValuePair<string, SocketTempVo>> m_msgSendQueue = new Queue<KeyValuePair<string, SocketTempVo>>();
    private Dictionary<string, ProcessNetMessage> m_msgRecvCallBack = new Dictionary<string, ProcessNetMessage>();
    private Dictionary<string, object> m_msgTempQueue = new Dictionary<string, object>();

    private int m_tryConnectTime;
    private int m_tryCnt;

    private int m_lastHeatTime;
    private enServerType m_serverType;
    private int m_port;
    private bool m_bConnected;

    public SocketMgr()
    {
        m_socketState = enSocketState.enOffline;
        m_socketClient = new SocketClient();
        m_socketClient.CallBack = OnCallBack;
        m_msgRegister.Clear();
        RegisterMessage();
    }

    //連線
    private bool TryReconnect()
    {
        if (m_serverType == enServerType.None)
            return false;

        if (m_socketState != enSocketState.enOffline)
            return false;

        if (m_tryCnt > 3)
            return false;

        int sec = TimeUtil.GetUtcTime();
        if (sec < (m_tryConnectTime + 4))
            return false;

        m_tryConnectTime = sec;
        ++m_tryCnt;
        Debug.LogFormat("嘗試連接{0}服[第{3}次]：{1}:{2} 1/3", m_serverType, m_ip, m_port, m_tryCnt);

        m_socketClient.OnConnectedCallBack = () =>
        {
            Debug.LogFormat("連接{0}服成功：{1}:{2} 等待身份驗證 2/3", m_serverType, m_ip, m_port);
            m_socketState = enSocketState.enConnected;
            SendLoginQuest();
        };
        m_socketClient.BeginConnect(m_ip, m_port);

        return true;
    }

    public void Update()
    {
        if (m_socketClient != null)
        {
            SendQueueUpdate();
            HeartBeatUpdate();
            m_socketClient.UpdateMsg();
        }
    }

    Dictionary<string, ProcessNetMessage> m_msgRegister = new Dictionary<string, ProcessNetMessage>();
    Dictionary<string, ProcessNetErrorMessage> m_msgError = new Dictionary<string, ProcessNetErrorMessage>();
    public void RegisterMessage(string action, ProcessNetMessage callback)
    {
        if (m_msgRegister.ContainsKey(action))
        {
            m_msgRegister[action] = callback;
            return;
        }

        m_msgRegister.Add(action, callback);
    }

    public void RegisterErrorMessage(string action, ProcessNetErrorMessage callback)
    {
        if (m_msgError.ContainsKey(action))
        {
            Debug.LogFormat("RegisterErrorMessage Error, action = {0}", action);
            return;
        }

        m_msgError.Add(action, callback);
    }

    public void RemoveMessage(string action)
    {
        if (m_msgRegister.ContainsKey(action))
        {
            m_msgRegister.Remove(action);
            return;
        }
    }

    #region Send
    public void SendMessage(string action, string messageId, object payload)
    {
        socketQueue.Invoke(messageId, action, payload);
    }

    public void SendMessage<T1, T2>(string action, string messageId, T2 payload, SocketCallBack<T1, T2> callback) where T1 : class
    {
        if (callback != null)
        {
            m_msgRecvCallBack.Add(messageId, (msg) =>
            {
                string str = typeof(T1).ToString();
                Debug.Log("反序列化 " + str);

                if (typeof(T1) == typeof(string))
                {
                    callback((msg.res.payload as T1), payload);
                    return;
                }

                T1 res = JsonUtil.DeserializeObject<T1>(msg.res.payload);
                callback(res, payload);
            });
            //增加臨時隊列保存打包前的數據，使不必等回先覆接受的返回再來轉發隊列數據
            m_msgTempQueue.Add(messageId, payload);
        }

        socketQueue.Invoke(messageId, action, payload);
    }

    public void SendMessage<T1>(string action, string messageId, object payload, SocketCallBackOne<T1> callback) where T1 : class
    {
        if (callback != null)
        {
            m_msgRecvCallBack.Add(messageId, (msg) =>
            {
                string str = typeof(T1).ToString();

                if (typeof(T1) == typeof(string))
                {
                    callback((msg.res.payload as T1));
                    return;
                }

                T1 res = JsonUtil.DeserializeObject<T1>(msg.res.payload);
                callback(res);
            });
        }

        socketQueue.Invoke(messageId, action, payload);
    }

    void AddSocketSendQueue(string msgId, string action, object payload)
    {
        SocketTempVo socketTempVo = new SocketTempVo();
        socketTempVo.action = action;
        socketTempVo.payload = payload;
        m_msgSendQueue.Enqueue(new KeyValuePair<string, SocketTempVo>(msgId, socketTempVo));
    }
    #endregion



    //中斷socket連接
    public void Disconnect()
    {
        m_socketClient.Disconnect();
    }

    //指定ip和端口開始連線
    public bool Connect(enServerType serverType, string ip, int port)
    {
        Debug.LogFormat("serverType = {0}, ip = {1}, port = {2}", serverType, ip, port);

        m_socketClient.Disconnect();
        m_bConnected = m_socketClient.Connect(ip, port);

        if (m_bConnected)
            m_socketState = enSocketState.enOnline;

        m_serverType = serverType;
        return m_bConnected;
    }


    //異步指定ip和端口開始連線
    public void BeginConnect(enServerType serverType, string ip, int port)
    {
        if (m_socketClient.IsConnected(ip, port))
        {
            return;
        }

        m_socketState = enSocketState.enOffline;
        m_msgSendQueue.Clear();
        m_tryConnectTime = TimeUtil.GetUtcTime();
        m_tryCnt = 1;
        m_msgTempQueue.Clear();

        m_serverType = serverType;
        m_ip = ip;
        m_port = port;
        Debug.LogFormat("嘗試連接{0}服：{1}:{2} 1/3", serverType, ip, port);

        m_socketClient.OnConnectedCallBack = () =>
        {
            Debug.LogFormat("連接{0}服成功：{1}:{2} 等待身份驗證 2/3", serverType, ip, port);
            m_socketState = enSocketState.enConnected;
            SendLoginQuest();
        };

        m_socketClient.BeginConnect(ip, port);
    }

    //是否連接並接入服務器
    public bool IsLogined(enServerType serverType)
    {
        if (m_socketState != enSocketState.enOnline)
            return false;

        return m_socketClient.IsConnected();
    }

    public bool IsConnected(enServerType serverType)
    {
        if (m_serverType != serverType)
            return false;

        return m_socketClient.IsConnected();
    }

    public bool IsConnected(enServerType serverType, string ip, int port)
    {
        if (m_socketState != enSocketState.enOnline)
            return false;

        return m_socketClient.IsConnected(ip, port);
    }

    ~SocketMgr()
    {
        RemoveMessage();
    }

    //服务器返回的结果统一进入该回调
    public void OnCallBack(NetMsg msg)
    {
        string action = msg.res.action;
        AppFacade.Instance.SendNotification("view_waiting_noti", action);
        string replayId = msg.res.replyMessageId;


        if (action == string.Empty)
        {
            //臨時socrket返回錯誤處理
            SocketErrorMsg errorMsg = JsonUtil.DeserializeJsonToObject<SocketErrorMsg>(msg.res.payload);

            if (m_msgError.ContainsKey(errorMsg.action))
            {
                m_msgError[errorMsg.action](errorMsg.code);
            }
            else {
                string errorTxt = errorMsg.error_data.message;
                TipsNoticeView.getInstance.ShowTips(errorTxt);
            }


            return;
        }

        //统一返回该方法
        if (replayId != string.Empty)
        {
            if (m_msgRecvCallBack.ContainsKey(replayId))
            {
                m_msgRecvCallBack[replayId](msg);
                m_msgRecvCallBack.Remove(replayId);
                m_msgTempQueue.Remove(replayId);
            }
            else
            {
                Debug.LogFormat("尚未註冊回調");
            }

            return;
        }

        if (m_msgRegister.ContainsKey(action))
        {
            m_msgRegister[action](msg);
            return;
        }
    }

    #region RecvSocket
    //当登录收到返回后即可确定该socket有效了
    //可进入发送协议...
    void SendLoginQuest()
    {
        var m_userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        LoginReq req = new LoginReq();
        req.token = m_userProxy.Token;
    }

    void HeartBeatUpdate()
    {
        if (m_socketState == enSocketState.enOnline)
        {
            int sec = TimeUtil.GetUtcTime();

            if (sec >= (m_lastHeatTime + 30))
            {
                m_lastHeatTime = sec;
                SendHeartbeat();
            }
        }
    }

    void SendQueueUpdate()
    {
        if (m_socketState == enSocketState.enOnline)
        {
            if (m_msgSendQueue.Count > 0)
            {
                var firstQueue = m_msgSendQueue.Dequeue();
                m_socketClient.SendMessage(m_serverType, firstQueue.Key, firstQueue.Value);
            }
        }
    }

    void SendHeartbeat()
    {
        this.SendMessage<Pong>("ping", RandomUtil.MsgRandonCode(), null, (res) =>
        {
        });
    }

    void OnRecvLoginResopn(NetMsg msg)
    {
        m_lastHeatTime = TimeUtil.GetUtcTime();
        m_socketState = enSocketState.enOnline;

        Debug.LogFormat("身份驗證成功 3/3 UTC : {0}", m_lastHeatTime);
        AppFacade.Instance.SendNotification("socket_login_success", m_serverType);
    }

    void OnRecvHeartBeat(NetMsg msg)
    {
    }

    void OnRecvConnectSuccess(NetMsg msg)
    {
        Debug.Log("connect success");

        AppFacade.Instance.SendNotification("socket_connect_success", m_serverType);
        m_bConnected = true;
    }

    void OnRecvConnectFalid(NetMsg msg)
    {
        Debug.Log("connect falid");

        AppFacade.Instance.SendNotification("socket_connect_failed");
        m_bConnected = false;
    }

    void OnRecvConnectBreakOff(NetMsg msg)
    {
        if (m_bConnected)
        {
            Debug.Log("网络中断");
            m_bConnected = false;
            AppFacade.Instance.SendNotification("socket_connect_disconnect", m_serverType);
        }
    }
    #endregion

    void RegisterMessage()
    {
        //连接后验证，返回结果
        RegisterMessage("user_login_respond", OnRecvLoginResopn);
        RegisterMessage("pong", OnRecvHeartBeat);

        RegisterMessage("connect_success", OnRecvConnectSuccess);
        RegisterMessage("connect_failed", OnRecvConnectFalid);
        RegisterMessage("connect_break_off", OnRecvConnectBreakOff);
    }



    void RemoveMessage()
    {

    }

    public void SetSocketQueue(enGameModel model)
    {
        if (model == enGameModel.enOnlineGame)
        {
            socketQueue = new SocketQueue(AddSocketSendQueue);
        }
        else
        {
            socketQueue = new SocketQueue(SingleGame.Instance.AddRecvQueue);
        }
    }
}
