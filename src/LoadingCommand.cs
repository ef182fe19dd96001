// 加载命令响应
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Runs on the "loading_view" notification, which LoadingView sends from Start with itself as the
/// body.
/// </summary>
public class LoadingCommand : SimpleCommand, ICommand
{
    /// <summary>
    /// Registers every proxy first and the loading mediator last. The mediator's OnRegister calls
    /// StartUp, and its handlers retrieve LoadingProxy, UserProxy and LobbyProxy, so those must
    /// already be registered.
    /// </summary>
    public override void Execute(INotification noti)
    {
        // 注册配置代理
        AppFacade.Instance.RegisterProxy(new ConfigProxy());
        // 注册用户代理
        AppFacade.Instance.RegisterProxy(new UserProxy());
        // 注册邮件代理
        AppFacade.Instance.RegisterProxy(new MailProxy());
        // 注册道具代理
        AppFacade.Instance.RegisterProxy(new ItemProxy());
        // 注册好友代理
        AppFacade.Instance.RegisterProxy(new FriendProxy());
        // 注册贴纸代理
        AppFacade.Instance.RegisterProxy(new StickerProxy());
        // 注册活动代理
        AppFacade.Instance.RegisterProxy(new ActivityProxy());
        // 注册任务代理
        AppFacade.Instance.RegisterProxy(new TaskProxy());

        // 注册成就代理
        AppFacade.Instance.RegisterProxy(new AchievementProxy());
        // 注册签到代理
        AppFacade.Instance.RegisterProxy(new SignInProxy());

        // 注册社团代理
        AppFacade.Instance.RegisterProxy(new GuildProxy());
        // 注册福利代理
        AppFacade.Instance.RegisterProxy(new BoonProxy());
     
        // 注册房间代理
        AppFacade.Instance.RegisterProxy(new LobbyProxy());
        // 注册加载代理
        AppFacade.Instance.RegisterProxy(new LoadingProxy());
        // 注册设置代理
        AppFacade.Instance.RegisterProxy(new SettingProxy());
        // 注册商店代理
        AppFacade.Instance.RegisterProxy(new StoreProxy());
        // 注册大厅代理
        AppFacade.Instance.RegisterProxy(new HallProxy());
        // 注册B2牌桌代理
        AppFacade.Instance.RegisterProxy(new B2TableProxy());


        // 注册主界面中介
        LoadingView loadingView = noti.Body as LoadingView;
        // The body must be the LoadingView, because the mediator casts its view component back to
        // that type.
        AppFacade.Instance.RegisterMediator(new LoadingMediator(loadingView));
    }
}
