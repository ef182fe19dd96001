/*
 * One command registers a ShowStickerMediator for the ShowStickerView in the notification body.
 * The other removes that mediator by name.
 */
using UnityEngine;

///
/// 大人物顯示介面Command
/// 
public class ShowStickerViewCommand : SimpleCommand
{
    public override void Execute(INotification noti)
    {
        ShowStickerView view = noti.Body as ShowStickerView;
        AppFacade.Instance.RegisterMediator(new ShowStickerMediator(view));
    }
}

public class ShowStickerViewCloseCommand : SimpleCommand
{
    public override void Execute(INotification noti)
    {
        // The string must equal the name the mediator registers under, or nothing is removed.
        AppFacade.Instance.RemoveMediator("ShowStickerMediator");
    }
}
