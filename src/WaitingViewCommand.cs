/*
 * Holds parameter types for message boxes and the waiting view, plus the commands that show and
 * hide that view. Showing wraps the WaitingView carried in the notification body in a
 * WaitingMediator and registers it with the facade. Hiding removes a mediator by the literal name
 * WaitingMediator, so the two commands pair up only when the mediator is registered under that
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

#region 等待
public class MessageBoxTitleCallback
{
    public MessageBoxLeftBtnCallback leftBtnCb;
    public MessageBoxRightBtnCallback rightBtnCb;
    public MessageBoxMiddleBtnCallback middleBtnCb;

    public string title = string.Empty;
    public string content = string.Empty;
}
/// <summary>
/// 等待中 显示类 参数
/// </summary>
public class WaitingContent
{
    public WaitingContent()
    {
        // Starts as an empty list so request IDs can be added without a null check.
        ListenList = new List<string>();
    }

    /// <summary>
    /// 描述
    /// </summary>
    public string Desc { get; set; }

    /// <summary>
    /// 监听的请求ID
    /// </summary>
    public List<string> ListenList { get; set; }

    /// <summary>
    /// 监听成功后的回调
    /// </summary>
    public WaitingViewCallBack CallBack { get; set; }

    /// <summary>
    /// 超时时长
    /// </summary>
    public int TimeOut { get; set; }

    /// <summary>
    /// 超时回调
    /// </summary>
    public WaitingViewCallBack TimeOutCallBack { get; set; }
}

/// <summary>
/// 打开等待界面
/// </summary>
public class WaitingViewCommand : SimpleCommand {
    public override void Execute(INotification noti)
    {
        UnityEngine.Debug.Log("Command----->WaitingViewCommand.Execute()");
        var view = noti.Body as WaitingView;
        AppFacade.Instance.RegisterMediator(new WaitingMediator(view));
    }
}


/// <summary>
/// 关闭等待界面
/// </summary>
public class WaitingViewCloseCommand : SimpleCommand
{
    public override void Execute(INotification noti)
    {
        UnityEngine.Debug.Log("Command----->WaitingViewCloseCommand.Execute()");
        AppFacade.Instance.RemoveMediator("WaitingMediator");
    }
}
#endregion

#region All Poker

/// <summary>
/// Pairs a candidate CardsSuitProject with its integer score.
/// </summary>
public class AIBestSuit
{
    public CardsSuitProject Project { get; set; }
    public int Score { get; set; }
}
#endregion
