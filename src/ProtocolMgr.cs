/*
 * Fetches the player's startup data by sending a fixed list of lobby requests, each sent only
 * after the previous response has been handled. Run stores the completion callback, InitLogin
 * fills the queue and RunNext sends the head. Every response goes to its protocol's Recv.
 * CompleteCallBack then either sends the next request or, after the last one, calls the callback
 * once and removes this manager. A loading-progress notification follows each response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProtocolMgr : Manager
{
    /// <summary>
    /// m_msgCount counts the responses still awaited; m_msgMax counts the added messages and is the
    /// progress denominator.
    /// </summary>
    private int m_msgCount;
    private int m_msgMax;
    private ProtocolCallBack m_completeCallBack;
    private List<BaseProtocol> m_msgQueue = new List<BaseProtocol>();

    public void Run(ProtocolCallBack callback)
    {
        this.m_completeCallBack = callback;
        this.InitLogin();
        this.RunNext();
    }

    public void InitLogin()
    {
        m_msgCount = 0;
        m_msgQueue.Clear();

        // Requests go out in this order, starting with the config request.
        this.addMessage(new ProtocolUserUserConfigRes());
        this.addMessage(new ProtocolUserRes());
        this.addMessage(new ProtocolSignInRes());
        this.addMessage(new ProtocolStickerInfotRes());
        this.addMessage(new ProtocolFriendLisetRes());
        this.addMessage(new ProtocolItemLisetRes());
        this.addMessage(new ProtocolMailListRes());
        this.addMessage(new ProtocolGuildUserInfoRes());
        this.addMessage(new ProtocolDailyActivityRes());
        this.addMessage(new ProtocolTaskInfoRes());
        this.addMessage(new ProtocolAchievementInfoRes());
    }

    public void addMessage(BaseProtocol obj)
    {
        m_msgQueue.Add(obj);
        this.m_msgCount++;
        this.m_msgMax++;
    }

    public void RunNext()
    {
        if (m_msgQueue.Count > 0)
        {
            // Sends the head and then removes it; the next request waits until this one's response
            // arrives.
            BaseProtocol msg = this.m_msgQueue[0];
            this.SendQuest(msg);
            m_msgQueue.RemoveAt(0);
        }
    }

    public void SendQuest(BaseProtocol baseProtocol)
    {
        if (baseProtocol == null)
        {
            Debug.Log("ProtocolMgr Error, Object is invalid;");
            return;
        }
        NetHelper.Instance.Send<string>(enServerType.Hall, baseProtocol.GetAction(), baseProtocol.GetPayLoad(), delegate (string msg)
        {
            // The protocol parses and stores the reply before the count drops, so the completion
            // callback runs after the last data is stored.
            baseProtocol.Recv(msg);
            this.CompleteCallBack();
        });
    }

    private void CompleteCallBack()
    {
        if (--this.m_msgCount == 0)
        {
            if (this.m_completeCallBack != null)
            {
                this.m_completeCallBack();
                // Cleared so the callback cannot run a second time.
                this.m_completeCallBack = null;
            }
            AppFacade.Instance.RemoveManager("ProtocolMgr");
        }
        else
        {
            this.RunNext();
        }

        // The integer progress runs from the base value up to 100. With 11 messages all answered,
        // (m_msgMax - m_msgCount) / m_msgMax is 11/11 and the value is exactly 100. After one
        // answer it adds (100 - base) * 1 / 11, rounded down.
        int progressValue = AppConst.LoadingCfg2Msg + (100 - AppConst.LoadingCfg2Msg) * (m_msgMax - m_msgCount) / m_msgMax;
        AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(progressValue, "讀取玩家信息..."));
    }

}
