/*
 * Registers a GuildDeclarationMediator around the GuildDeclarationView carried as the notification
 * body; the as cast leaves the view null when the body has another type.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GuildDeclarationCommand : SimpleCommand
{

    public GuildDeclarationCommand()
    {
    }

    public override void Execute(INotification noti)
    {
        Debug.Log("Command----->GuildDeclarationCommand.Execute()");

        //获得参数
        GuildDeclarationView GuildDeclarationView = noti.Body as GuildDeclarationView;

        AppFacade.Instance.RegisterMediator(new GuildDeclarationMediator(GuildDeclarationView));
    }
}
