using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
public delegate void ConnectedCallBack();

public class SocketClient
{
    const int MAX_NET_BUFFER_SIZE = 4 * 1024 * 1024;
    TcpClient client;
    byte[] recvBuffer = new byte[MAX_NET_BUFFER_SIZE];
    private BinaryStream mStreamToNet;//進入該BufferStream再發送
    private BinaryStream mStreamToGame; //進入該BufferStream後再複製到Game中
    private enServerType m_serverType;
    public ProcessNetMessage CallBack;
    public ConnectedCallBack OnConnectedCallBack;
    private string m_ip = string.Empty;
    private int m_port;
    private bool m_lastConnected;
    private List<MsgRes> m_msgQueue = new List<MsgRes>();

    public SocketClient()
    {
        mStreamToNet = new BinaryStream();
        mStreamToGame = new BinaryStream();
    }

    //連接服務器成功開始後進入線程
    public void OnConnected()
    {
        PushConnectMsg("connect_success");
        if (OnConnectedCallBack != null)
            OnConnectedCallBack();
    }

    //連接服務器失敗
    public void OnConnectFailed()
    {
        PushConnectMsg("connect_failed");
    }

    public bool IsConnected(string ip, int port)
    {
        if (m_ip != ip || m_port != port)
        {
            return false;
        }

        return IsConnected();
    }

    public bool IsConnected()
    {
        if (client == null || client.Connected == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 刷新，解析網絡頭和消息體
    /// </summary>
    public void UpdateMsg()
    {
        lock (this)
        {
            if (client == null)
            {
                return;
            }

            if (client.Connected == true)
            {
                SendBufUpdate();
            }

            OnRecv();

            mStreamToGame.Shrink();

            if (m_lastConnected == true)
            {
                if (client == null || client.Connected == false)
                {
                    PushConnectMsg("connect_break_off");
                }
            }

            m_lastConnected = client == null ? false : client.Connected;
        }
    }

    //發送網絡緩衝流數據進入網絡
    public void SendBufUpdate()
    {
        if (mStreamToNet.Length > 0)
        {
            int len = mStreamToNet.Length;
            byte[] buf = new byte[len];
            mStreamToNet.Read(buf, 0, len);

            lock (client.GetStream())
            {
                client.GetStream().BeginWrite(buf, 0, len, SendThread, this);
            }

            mStreamToNet.Shrink();
        }
    }

    //接收數據完成後複製到遊戲邏輯緩衝區中
    void RecvOk(int size)
    {
        mStreamToGame.Write(recvBuffer, 0, size);
    }

    /// <summary>
    /// 嘗試連接socket，開線程
    /// </summary>
    /// <param name="ar"></param>
    static void ConnectionThread(IAsyncResult ar)
    {
        SocketClient p = (SocketClient)ar.AsyncState;

        try
        {
            p.client.EndConnect(ar);
            p.client.GetStream().BeginRead(p.recvBuffer, 0, MAX_NET_BUFFER_SIZE, p.RecvThread, p.client);
            p.OnConnected();
        }
        catch (Exception)
        {
            p.OnConnectFailed();
        }
    }

    //發送線程
    static void SendThread(IAsyncResult ar)
    {
        SocketClient p = (SocketClient)ar.AsyncState;

        lock (p)
        {
            // A write of a connection that was replaced or closed meanwhile ends in an exception.
            try
            {
                lock (p.client.GetStream())
                {
                    p.client.GetStream().EndWrite(ar);
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

    }

    //接收線程
    void RecvThread(IAsyncResult ar)
    {
        SocketClient p = this;

        lock (p)
        {
            TcpClient client = (TcpClient)ar.AsyncState;

            // The connection the read was begun on (not p.client, which may be a newer one): a read
            // of a connection that was replaced or closed meanwhile ends in an exception;
            // a break of the current one is seen by UpdateMsg.
            try
            {
                lock (client.GetStream())
                {
                    int read_len = client.GetStream().EndRead(ar);
                    if (read_len > 0)
                    {
                        p.RecvOk(read_len);
                        client.GetStream().BeginRead(p.recvBuffer, 0, MAX_NET_BUFFER_SIZE, p.RecvThread, client);
                    }
                    else
                    {
                        string str = "網絡連接已中斷";
                        Debug.Log(str);
                        p.PushConnectMsg("connect_break_off");
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }
    }

    //开始进行连接
    public bool Connect(string ip, int port)
    {
        IPAddress addr = null;

        //如果是域名
        try
        {
            addr = IPAddress.Parse(ip);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);

            try
            {
                addr = Dns.GetHostAddresses(ip)[0];
            }
            catch (Exception ex2)
            {
                Debug.Log(ex2.Message);
                return false;
            }
        }

        m_ip = ip;
        m_port = port;
        return Connect(addr, port);
    }

    /// <summary>
    /// 嘗試連接socket
    /// </summary>
    /// <param name="addr"></param>
    /// <param name="port"></param>
    /// <returns></returns>
    bool Connect(IPAddress addr, int port)
    {
        IPAddress ip = addr;

        IPEndPoint point = new IPEndPoint(ip, port);

        try
        {
            client = new TcpClient(point.Address.ToString(), port);
            Debug.LogFormat("Client connected _ {0}:{1}", point.Address.ToString(), port);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);

            UIHelper.ShowMsgBoxWithMiddleBtn("网络链路出现错误，请检查网络链路。");
            return false;
        }

        client.GetStream().BeginRead(recvBuffer, 0, MAX_NET_BUFFER_SIZE, RecvThread, client);
        return true;
    }

    /// <summary>
    /// 开始异步操作连接socket
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="port"></param>
    /// <returns></returns>
    public void BeginConnect(string ip, int port)
    {
        //disconnect current connection.
        Disconnect();

        m_ip = ip;
        m_port = port;
        m_lastConnected = false;
        client = new TcpClient();
        client.BeginConnect(ip, port, ConnectionThread, this);
    }

    public void Disconnect()
    {
        if (client == null)
            return;

        client.Close();
        client = null;
        mStreamToGame = new BinaryStream();
        mStreamToNet = new BinaryStream();
    }

    //Json序列化後發送
    public void SendMessage(enServerType type, string messageId, SocketTempVo message)
    {
        m_serverType = type;

        MsgReq msg = new MsgReq();
        msg.action = message.action;
        msg.messageId = messageId;
        msg.payload = JsonUtil.SerializeObject(message.payload);
        msg.messageId = messageId;
        msg.replyMessageId = message.reply == true ? messageId : string.Empty;
        msg.dateline = TimeUtil.GetUtcTime();
        msg.hash = CryptUtil.md5(StringUtil.SortePayload(msg));
        SendMessage(type, msg);
    }

    //解析網絡消息協議流程
    void OnRecv()
    {
        //判斷數據包長度
        while (mStreamToGame.Length >= 4)
        {
            int packageLen = Endian.IsBigEndian ? mStreamToGame.ReadInt32() : Endian.SwapInt32(mStreamToGame.ReadInt32());
            if (packageLen < 0)
            {
                Debug.LogFormat("Invalid package length: {0}", packageLen);
                Disconnect();
                return;
            }

            if (packageLen > mStreamToGame.Length)
            {
                mStreamToGame.AddReadPos(-4);
                break;
            }

            byte[] buf = new byte[packageLen];
            mStreamToGame.Read(buf, 0, packageLen);

            string message = Encoding.UTF8.GetString(buf, 0, packageLen);

            Debug.LogFormat("<color=#32CD32>{0}, length:{1} -未加密：------收到Socket數據包:</color> \n{2}\n\n", packageLen, m_serverType, message);

            MsgRes msgRes = JsonUtil.DeserializeJsonToObject<MsgRes>(message);

            if (msgRes == null)
            {
                continue;
            }

            // Only a payload holding the word is read for a top-level error; the others go on unread.
            NetMsgError msgError = msgRes.payload != null && msgRes.payload.IndexOf("error") != -1
                ? JsonUtil.DeserializeJsonToObject<NetMsgError>(msgRes.payload) : null;
            if (msgError == null || msgError.error == null)
            {
                if (CallBack != null)
                    CallBack(new NetMsg(msgRes));
            }
            else
            {
                UIHelper.ShowNetMsgError(m_serverType, msgError);
            }
        }
    }
    //發送網絡封包格式(4 Bytes Len + content)
    void SendMessage(enServerType type, object msg)
    {
        string json = JsonUtil.SerializeObject(msg);
        Debug.LogFormat("<color=#FFFF00>{0}-未加密：------發送:</color> \n{1}", type, json);

        byte[] bytes;

        bytes = Encoding.UTF8.GetBytes(json);

        mStreamToNet.Write(Endian.IsBigEndian ? bytes.Length : Endian.SwapInt32(bytes.Length));
        mStreamToNet.Write(bytes, 0, bytes.Length);
    }

    void PushConnectMsg(string action)
    {
        lock (this)
        {
            MsgRes msgRes = new MsgRes();
            msgRes.action = action;
            msgRes.payload = string.Empty;
            msgRes.dateline = TimeUtil.GetUtcTime();
            msgRes.messageId = string.Empty;
            msgRes.replyMessageId = string.Empty;
            msgRes.hash = string.Empty;
            string json = JsonUtil.SerializeObject(msgRes);

            byte[] bytes;

            bytes = Encoding.UTF8.GetBytes(json);

            mStreamToGame.Write(Endian.IsBigEndian ? bytes.Length : Endian.SwapInt32(bytes.Length));
            mStreamToGame.Write(bytes, 0, bytes.Length);
        }
    }
}
