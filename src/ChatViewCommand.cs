/*
 * Registers a ChatMediator wrapping the chat view that the incoming notification carries as its
 * body.
 */
using UnityEngine;

#region 聊天

/// <summary>
/// 打开聊天界面
/// </summary>
public class ChatViewCommand : SimpleCommand
{
    public override void Execute(INotification noti)
    {
        var view = noti.Body as ChatView;
        AppFacade.Instance.RegisterMediator(new ChatMediator(view));
    }
}

#endregion
