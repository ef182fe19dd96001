/*
 * Runs the start-up login chain and reports progress through "view_update_message" as a percentage
 * and a text. DoInitSdk either initializes the SDK, after which the chain goes on through
 * SdkInitCallback and SdkLoginCallback, or passes a test user straight to SdkLoginCallback. The
 * chain then requests the game config over HTTP, checks for updates, and loads native config. It
 * exchanges the SDK access token for a game token on the login server, then logs in on the lobby
 * address and sends "view_loading_do_hall" once ProtocolMgr.Run completes. A failed connection
 * shows a dialog whose button restarts the game.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class LoadingProxy : Proxy
{
	public static string NAME = "LoadingProxy";
	public LoadingProxy() : base(NAME)
	{
	}

	/// <summary>
	/// m_loginTimeout stays true until SdkLoginCallback clears it. m_canLogin is cleared when the
	/// timeout fires, so a login that arrives later is ignored.
	/// </summary>
	private bool m_loginTimeout = true;
	private bool m_canLogin = true;
	public void DoInitSdk()
	{
		MgrHelper.GameMgr.State = enGameMgrState.Loading;
		if (AppConst.OpenSDK)
		{
			AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(5, "賬號登錄..."));
			SdkManager.InitSDK();
		}
		else
		{
			SdkLoginCallback(TestUser.GetUser());
		}
	}

	public void SdkInitCallback()
	{
		AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(10, "賬號初始化完成..."));
		SdkManager.Login();
		// A 5-second timer starts after the SDK login request; if no login callback has cleared
		// m_loginTimeout by then, later logins are blocked and a dialog offers a restart.
		Sequence s = DOTween.Sequence();
		s.AppendInterval(5);
		s.OnComplete(() =>
		{
			if (!m_loginTimeout)
			{
				return;
			}
			m_canLogin = false;
			m_loginTimeout = true;
			UIHelper.ShowMsgBoxWithMiddleBtn("登錄超時。 請檢查網絡連接。", () =>
			{
				MgrHelper.GameMgr.RestartGame();
			});
		});
	}

	public void SdkLoginCallback(SdkLoginInfo info)
	{
		if (!m_canLogin)
		{
			return;
		}
		m_loginTimeout = false;
		AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(15, "賬號登錄完成..."));
		UserProxy p = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (p != null)
		{
			p.SdkInfo = info;
			SettingUtil.SetResVer(info.versionName);
			SendServerConfig(info);
		}
	}

	public void SendServerConfig(SdkLoginInfo info)
	{
		AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(20, "請求配置數據..."));
		GameConfigReq req = new GameConfigReq();
		req.store = "google_play";
		// ServersCfg is stored before the update check because SendLoginServer and SendHallServer
		// read their addresses from it. The chain goes on only if a LoadingProxy is registered
		// with the facade.
		MgrHelper.NetMgr.Post<GameConfigRes>("config_get", JsonUtil.SerializeObject(req), res =>
		{
			AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(35, "請求配置完成..."));
			ServersCfg = res.config;
			LoadingProxy loadingPorxy = AppFacade.Instance.RetrieveProxy(LoadingProxy.NAME) as LoadingProxy;
			if (loadingPorxy != null)
			{

				MgrHelper.GameMgr.CheckUpdate(() =>
				{
					MgrHelper.GameMgr.State = enGameMgrState.Loading;
					Debug.Log("<color=#9400D3>Loading Path 1------Check ~~ Update ~~ Finish ~ 40</color>");
					MgrHelper.CfgMgr.LoadNativeCfg(() =>
					{
						Debug.Log("<color=#9400D3>Loading Path 2------Load ~~ Native ~~ Cfg ~~ Finish ~ 50</color>");
						SendLoginServer(info);

					});
				});
			}
		});
	}

	private void SendLoginServer(SdkLoginInfo info)
	{

		AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(52, "玩家登錄遊戲..."));
		// The address is split as host:port: ipInfo[0] is the host, and ipInfo[1] is parsed as the
		// port, so int.Parse throws if that part is not a number.
		string[] ipInfo = ServersCfg.servers.login.address.Split(':');
		bool success = NetHelper.Instance.TcpConnectSync(enServerType.Hall, ipInfo[0], int.Parse(ipInfo[1]));
		if (success)
		{
			Debug.Log("<color=#9400D3>Loading Path 3 ------Connerct ~~ Login ~~ Server ~~ Finish ~ 55</color>");
			UserProxy p = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
			if (p != null)
			{
				GameLoginReq req = new GameLoginReq();
				req.type = "touch";
				req.value = info.touchUser.accessToken;
				req.timeZoneOffset = TimeUtil.GetTimeZoneOffset();
				req.locale = SettingUtil.GetLangulageString();
				req.deviceId = info.deviceId;
				req.store = "google_play";
				req.version = info.versionCode;
				// The SDK access token is sent as a "touch" login. The returned token is kept on
				// UserProxy, and SendHallServer logs in with it.
				NetHelper.Instance.Send<GameLoginRes>(enServerType.Hall, "userExchangeToken", req, msg =>
				{
					Debug.Log("------ token received");
					p.Token = msg.result.token;
					SendHallServer();
				});
			}
		}
		else
		{
			UIHelper.ShowMsgBoxWithMiddleBtn("登錄遊戲失敗，請查處網絡連接。", () =>
			{
				MgrHelper.GameMgr.RestartGame();
			});
		}
	}
	private void SendHallServer()
	{
		AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(55, "玩家連接遊戲..."));
		UserProxy p = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
		if (p == null)
		{
			UIHelper.ShowMsgBoxWithMiddleBtn("遊戲數據出現錯誤，請聯繫客服。");
			return;
		}
		string[] ipInfo = ServersCfg.servers.lobby.address.Split(':');
		bool success = NetHelper.Instance.TcpConnectSync(enServerType.Hall, ipInfo[0], int.Parse(ipInfo[1]));
		if (success)
		{
			AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(56, "玩家連接遊戲..."));
			Debug.Log("<color=#9400D3>Loading Path 4------Connerct ~~ Login ~~ Server ~~ 60 ~ Finish</color>");
			UserLoginReq req = new UserLoginReq();
			req.token = p.Token;
			NetHelper.Instance.Send<UserLoginRes>(enServerType.Hall, "userLogin", req, msg =>
			{
				// The final percentage comes from AppConst.LoadingCfg2Msg, and the hall is
				// requested only after ProtocolMgr.Run reports completion.
				AppFacade.Instance.SendNotification("view_update_message", new LoadingValue(AppConst.LoadingCfg2Msg, "玩家連接遊戲..."));
				ProtocolMgr pMgr = AppFacade.Instance.GetManager<ProtocolMgr>("ProtocolMgr");
				pMgr.Run(() =>
				{
					Debug.Log("<color=#9400D3>Loading Path 5------ProtocolMgr ~~ All ~~ Msg ~~ Finish ~ 100</color>");
					AppFacade.Instance.SendNotification("view_loading_do_hall");
				});
			});
		}
		else
		{
			UIHelper.ShowMsgBoxWithMiddleBtn("連接遊戲失敗，請查處網絡連接。", () =>
			{
				MgrHelper.GameMgr.RestartGame();
			});
		}

	}
	public GameConfig ServersCfg { get; set; }
}
