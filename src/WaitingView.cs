/*
 * Shown while the game waits for a server answer. Its data is a WaitingContent: the text, the
 * actions that end the wait (WaitingMediator watches for them) and an optional time-out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WaitingView : UIView
{
    Text m_desc;
    Sequence m_timeOut;

    /// <summary>
    /// The wait in progress; null once it has ended, so its callback runs only once.
    /// </summary>
    public WaitingContent Content;

    public WaitingView()
        : base(UIType.PopMsg, UIMode.DoNothing, UICollider.None)
    {
        uiPath = PathUtil.GetHallUIPath("UIWaiting");
        AppFacade.Instance.RegisterCommand("command_waiting", typeof(WaitingViewCommand));
        AppFacade.Instance.RegisterCommand("command_close_waiting", typeof(WaitingViewCloseCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        AppFacade.Instance.SendNotification("command_waiting", this);
        m_desc = GoHelper.Get<Text>(transform, "txt_desc");
    }

    public override void Active()
    {
        base.Active();
        WaitingContent content = data as WaitingContent;
        Content = content;
        m_desc.text = content.Desc;
        StopTimeOut();
        if (content.TimeOut > 0)
        {
            m_timeOut = DOTween.Sequence();
            m_timeOut.AppendInterval(content.TimeOut);
            m_timeOut.OnComplete(() =>
            {
                m_timeOut = null;
                if (Content != content)
                {
                    return;
                }
                Content = null;
                Hide();
                if (content.TimeOutCallBack != null)
                {
                    content.TimeOutCallBack();
                }
            });
        }
    }

    public override void Hide()
    {
        StopTimeOut();
        base.Hide();
    }

    void StopTimeOut()
    {
        if (m_timeOut != null)
        {
            m_timeOut.Kill();
            m_timeOut = null;
        }
    }
}
