/*
 * Bridges PureMVC notifications to RoundResultView: an init notification carrying an AllMovedRes
 * fills the view with the table's bet and the result, and a hide notification closes it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;

public class RoundResultMediator : Mediator, IMediator
{
    public new const string NAME = "RoundResultMediator";

    RoundResultView View
    {
        get { return (RoundResultView)ViewComponent; }
    }
    public RoundResultMediator(RoundResultView mainView) : base(NAME, mainView)
    {
    }
    public override void OnRegister()
    {
        base.OnRegister();
    }
    public override IList<string> ListNotificationInterests()
    {
        IList<string> notiList = new List<string>();
        notiList.Add("view_b2table_round_result_inti");
        notiList.Add("view_b2table_round_result_hide");
        return notiList;
    }
    public override void HandleNotification(INotification noti)
    {

        switch (noti.Name)
        {
            case "view_b2table_round_result_inti":
                // A body of another type becomes null through the as cast and is passed on as
                // null.
                InitData(noti.Body as AllMovedRes);
			break;
            case "view_b2table_round_result_hide":
                Hide();
                break;
            default:
                break;
        }
    }

    void InitData(AllMovedRes res)
    {
        var configProxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        // ConfigProxy is only checked for registration; the bet shown comes from the table
        // manager, not from the config.
        if (configProxy != null)
        {
            View.SetData(MgrHelper.TabelMgr.Bet,res);
        }
    }

    void Hide()
    {
        View.Hide();
    }
}
