/*
 * Fills the zone selection view from config and the user's coins. A zone click opens the matching
 * view, first connecting and logging in to the lobby when no connection exists. Each of the three
 * zones is drawn separately, so a missing config skips only that zone.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SelectZoneMediator : Mediator, IMediator
{
    public new const string NAME = "SelectZoneMediator";

    public SelectZoneMediator(SelectZoneView mainView) : base(NAME, mainView) { }

    SelectZoneView View { get { return (SelectZoneView)ViewComponent; } }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_select_zone_init");
        list.Add("view_select_zone_click_zone");
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification noti)
    {
        switch (noti.Name)
        {
            case "view_select_zone_init":
                SetInfo();
                break;
            case "view_select_zone_click_zone":
                OnClickZone((enZoneId)noti.Body);
                break;
        }
    }

    private void SetInfo()
    {
        ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        GameCfgVo gameCfg = proxy.Cfg.Game;

        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        int curCoin = userProxy.UserInfo.coin;

        enZoneId[] zones = { enZoneId.enFree, enZoneId.enMaster, enZoneId.enPeak };
        foreach (var zone in zones)
        {
            ZoneCfgVo zoneCfg = gameCfg.GetZone((int)zone);
            if (null == zoneCfg)
            {
                Debug.LogFormat("Select Zone Error, lost zone cfg = {0}", zone);
                continue;
            }

            //coin is valid
            bool valid = false;
            // A zone is enterable when coins reach min_coin and either max_coin is not positive,
            // meaning no cap, or coins don't exceed it. For example, with min 1000 and max 0, 5000
            // coins qualify; with max 3000 they don't.
            if (curCoin >= zoneCfg.min_coin)
            {
                if (zoneCfg.max_coin <= 0 //max coin can be ignored
                    || (zoneCfg.max_coin > 0 && curCoin <= zoneCfg.max_coin) // coin is less max coin 
                    )
                {
                    valid = true;
                }
            }

            //get coin desc
            string coinDesc = StringUtil.GetI18nText(string.Format("txt_match_zone_{0}", (int)zone));

            View.SetView(zone, valid, zoneCfg.max_coin, zoneCfg.min_coin, zoneCfg.bet, SelectConst.FullGameTimes, coinDesc);
        }
    }

    private void OnClickZone(enZoneId zone)
    {
        if (!NetHelper.Instance.IsConnected(enServerType.Lobby))
        {
            // Shows a waiting popup that listens for user_login_respond, with a callback that
            // opens the matching view for the clicked zone, and then starts the connect and login.
            UIView.ShowUI<WaitingView>(new WaitingContent()
            {
                Desc = "正在連接伺服器...",
                ListenList = { "user_login_respond" },
                CallBack = delegate
                {
                    UIView.ShowUI<MatchingView>(zone);
                }
            });

            LobbyProxy proxy = AppFacade.Instance.RetrieveProxy(LobbyProxy.NAME) as LobbyProxy;
            proxy.TryLoginLobbyServer();

            return;
        }
        // With a lobby connection already open, matching opens directly.
        UIView.ShowUI<MatchingView>(zone);
    }
}
