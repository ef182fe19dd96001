/*
 * Connects the matching view to the lobby proxy through PureMVC notifications. When the view
 * activates, SetInfo fills it from the zone config and joins the match queue. Pushed player counts
 * are passed to the view. A leave request either hides the view at once, or asks the server to
 * leave and hides it on confirmation.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using DG.Tweening;

public class MatchingMediator : Mediator, IMediator
{
    public new const string NAME = "MatchingMediator";

    public MatchingMediator(MatchingView mainView) : base(NAME, mainView) { }

    MatchingView View { get { return (MatchingView)ViewComponent; } }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// These five names are the only notifications HandleNotification receives; a new case has no
    /// effect unless it is also listed here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_matching_init_data");
        list.Add("view_matching_update_player_num");
        list.Add("view_matching_on_leave");
        list.Add("view_matching_on_leave_ok");
        list.Add("socket_login_success");
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification noti)
    {
        switch (noti.Name)
        {
            case "view_matching_init_data":
                SetInfo();
                break;
            case "view_matching_update_player_num":
                // The body must be a boxed int, as LobbyProxy sends matchPlayers.
                UpdatePlayerNum((int)noti.Body);
                break;
            case "view_matching_on_leave":
                OnClickLeave();
                break;
            case "view_matching_on_leave_ok":
                OnLeaveSuccess();
                break;
            case "socket_login_success":
                OnLoginSuccess((enServerType)noti.Body);
                break;
        }
    }

    private void SetInfo()
    {
        enZoneId zoneId = View.GetZoneId();
        ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        ZoneCfgVo mZoneCfg = proxy.Cfg.Game.GetZone((int)zoneId);
        // A missing zone config logs and returns before any queue request is sent.
        if (null == mZoneCfg)
        {
            UnityEngine.Debug.LogFormat("Matching Error, Invalid zone = {0}", zoneId);
            return;
        }
        View.SetInitView(zoneId, mZoneCfg.bet, SelectConst.FullGameTimes, proxy.Cfg.Game.room.follow_timeout);

        LobbyProxy lobbyProxy = AppFacade.Instance.RetrieveProxy(LobbyProxy.NAME) as LobbyProxy;
        lobbyProxy.SendLobbyQueue((int)zoneId);
    }

    private void UpdatePlayerNum(int num)
    {
        View.UpdatePlayerNum(num);
    }

    private void OnClickLeave()
    {
        UnityEngine.Debug.Log("click leave");
        // Without a lobby connection there is no queue to leave, so the view closes locally.
        if (!NetHelper.Instance.IsConnected(enServerType.Lobby))
        {
            View.Hide();
            return;
        }

        LobbyProxy proxy = AppFacade.Instance.RetrieveProxy(LobbyProxy.NAME) as LobbyProxy;
        proxy.SendLobbyQueueExit();
    }

    private void OnLeaveSuccess()
    {
        View.Hide();
    }

    private void OnLoginSuccess(enServerType server)
    {

    }
}
