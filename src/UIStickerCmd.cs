/*
 * Commands that attach or detach a view's mediator for each sticker screen. An attach command
 * takes the view from the notification body, wraps it in a new mediator and registers it with the
 * facade. A close command removes a mediator by its name string. Each view registers its own pair,
 * so a view must register the command before it sends the attach notification.
 */
using UnityEngine;   //Please do not remove this line.
using PureMVC.Patterns;

public class StickerViewCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        // The as cast gives null when the body is not this view type. The mediator is then built
        // around null.
        StickerView body = noti.Body as StickerView;
        AppFacade.Instance.RegisterMediator(new StickerMediator(body));
    }
}

public class StickerViewCloseCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        // Removal is by name string, so this string must equal the name the registered mediator
        // uses.
        AppFacade.Instance.RemoveMediator("StickerMediator");
    }
}


/// <summary>
/// 表情升级
/// </summary>
public class StickerUpgradeViewCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        StickerUpgradeView body = noti.Body as StickerUpgradeView;
        AppFacade.Instance.RegisterMediator(new StickerSpeedUpgradeMediator(body));
    }
}

public class StickerUpgradeViewCloseCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        AppFacade.Instance.RemoveMediator("StickerUpgradeMediator");
    }
}


/// <summary>
/// 表情棒抽奖
/// </summary>
public class StickerDrawViewCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        StickerDrawView body = noti.Body as StickerDrawView;
        AppFacade.Instance.RegisterMediator(new StickerDrawMediator(body));
    }
}

public class StickerDrawViewCloseCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        AppFacade.Instance.RemoveMediator("StickerDrawMediator");
    }
}

/// <summary>
/// 进入顶级
/// </summary>
public class StickerUnlockViewCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        StickerUnlockView body = noti.Body as StickerUnlockView;
        AppFacade.Instance.RegisterMediator(new StickerUnlockMediator(body));
    }
}

public class StickerUnlockViewCloseCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        AppFacade.Instance.RemoveMediator("StickerUnlockMediator");
    }
}


/// <summary>
/// 预览表情
/// </summary>
public class StickerPreviewViewCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        StickerPreviewView body = noti.Body as StickerPreviewView;
        AppFacade.Instance.RegisterMediator(new StickerPreviewMediator(body));
    }
}

public class StickerPreviewViewCloseCommand : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification noti)
    {
        AppFacade.Instance.RemoveMediator("StickerPreviewMediator");
    }
}
