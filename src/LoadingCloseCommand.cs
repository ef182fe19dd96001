// 加载命令响应
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Removes the loading mediator by name when LoadingView.OnDestroy sends "ui_loading_close".
/// </summary>
public class LoadingCloseCommand : SimpleCommand, ICommand
{
    public override void Execute(INotification noti)
    {
        AppFacade.Instance.RemoveMediator(LoadingMediator.NAME);
    }
}
