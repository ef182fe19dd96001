/*
 * Drives the loading screen. Once registered, the mediator starts the app, turns progress
 * notifications into bar updates, and decides where to go after login. When the logo ends, it
 * starts SDK setup through LoadingProxy. When told to go to the hall, it either rejoins the match
 * the user is still in, by connecting and logging in to the game server, or loads the hall scene.
 * A later "socket_login_success" for the game server also switches to the game scene.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class LoadingMediator : Mediator
{
    public new const string NAME = "LoadingMediator";

    public LoadingMediator(LoadingView mainView) : base(NAME, mainView)
    {
    }

    LoadingView View
    {
        get { return (LoadingView)ViewComponent; }
    }

    /// <summary>
    /// StartUp runs as soon as LoadingCommand registers this mediator, which happens after all
    /// proxies are registered.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();

        AppFacade app = AppFacade.Instance as AppFacade;
        app.StartUp();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> notification = new List<string>();
        notification.Add("view_loading_end");

        notification.Add("view_update_message");
        notification.Add("view_update_download");
        notification.Add("view_update_extract");
        notification.Add("view_config_loaing_progress");
        notification.Add("view_loading_do_login");
        notification.Add("view_loading_do_hall");
        notification.Add("socket_login_success");

        return notification;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_loading_end":
                {
                    OnLogoEnd();
                }
                break;
            case "view_update_message":
            case "view_update_download":
            case "view_update_extract":
            // All four progress notifications must carry a LoadingValue holding a 0–100 percent
            // and a caption.
            case "view_config_loaing_progress":
                {
                    LoadingValue lv = noti.Body as LoadingValue;
                    View.setProgressValue(lv.value, lv.desc);
                }
                break;
            case "view_loading_do_hall":
                {
                    RepaleScene();
                }
                break;
            case "socket_login_success":
                {
                    RepaleSceneToGame((enServerType)noti.Body);
                }
                break;
        }
    }

    private void OnLogoEnd()
    {
        Debug.Log("OnLogoEnd");
        View.LogoEnd();
        LoadingProxy loadingPro = AppFacade.Instance.RetrieveProxy(LoadingProxy.NAME) as LoadingProxy;
        if (loadingPro != null)
        {
            // Sent as a notification that this mediator handles itself, so the bar moves to 5%
            // before SDK setup starts.
            AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(5, "開始遊戲..."));
            loadingPro.DoInitSdk();
        }
    }

    private void RepaleScene()
    {
        View.setProgressValue(100, "登錄成功");
        UserProxy userPro = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        // inGame decides between rejoining a match and going to the hall. currentGameHost is split
        // on ':'; the first part is the host and the second is parsed as the port, so it must be
        // in host:port form with a numeric port.
        if (userPro.UserInfo.inGame)
        {
            string[] serverkv = userPro.UserInfo.currentGameHost.Split(':');
            string ip = serverkv[0];
            int port = int.Parse(serverkv[1]);
            TryLoginGameServer(ip, port);
        }
        else
        {
            SceneUtil.ReplaceScene(LoadingView.LevelToHall);
        }
    }

    /// <summary>
    /// Stores the host and port on LobbyProxy first, then connects synchronously, blocking until
    /// the attempt ends. On success it logs in with the user's token and loads "B2Game" from the
    /// callback. On failure it only logs, and the loading screen stays.
    /// </summary>
    public void TryLoginGameServer(string ip, int port)
    {
        LobbyProxy lobbyProxy = AppFacade.Instance.RetrieveProxy(LobbyProxy.NAME) as LobbyProxy;
        lobbyProxy.SetGameHost(ip, port);

        if (NetHelper.Instance.TcpConnectSync(enServerType.Game, ip, port))
        {
            Debug.Log("正在登陸角色");
            UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
            UserLoginReq req = new UserLoginReq();
            req.token = userProxy.Token;
            NetHelper.Instance.Send<UserLoginRes>(enServerType.Game, "userLogin", req, (resmsg) => {
                Debug.Log("------- 登录牌局伺服成功");
                SceneUtil.ReplaceScene("B2Game");
            });
        }
        else
        {
            Debug.Log("連接失敗");
        }
    }

    private void RepaleSceneToGame(enServerType server)
    {
        // Only a login to the game server changes the scene; every other server type is ignored.
        if(server == enServerType.Game)
        {
            SceneUtil.ReplaceScene(LoadingView.LevelToB2Game);
        }
    }
}
