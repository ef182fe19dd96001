/*
 * Fills the play-history popup from the table's card statistics and appends each played hand as it
 * happens. On the view's init notification it rebuilds the whole log only when the table's
 * statistics object differs from the one the view last loaded. Reopening the popup within the same
 * round therefore keeps the existing rows. A round or game result clears that cached object and
 * hides the view, which forces a full rebuild the next time it opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FunctionHistoryMediator : Mediator, IMediator
{
    public const string NAME = "FunctionHistoryMediator";

    public FunctionHistoryMediator(FunctionHistoryView mainView)
        : base(NAME, mainView)
    {
    }

    private FunctionHistoryView View { get { return (FunctionHistoryView)ViewComponent; } }

    /// <summary>
    /// Toggles the popup. It hides a showing popup, and otherwise asks UIView to show it, whose
    /// Active then sends the init notification.
    /// </summary>
    public void OnClickRecordBtn()
    {
        if(View.isActive())
        {
            Hide();
        }
        else
        {
            UIView.ShowUI<FunctionHistoryView>();
        }
    }

    #region IMediator

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_func_history_init");
        list.Add("view_func_play_cards");
        list.Add("view_b2_table_all_result_init");
        list.Add("view_b2table_round_result_inti");
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch(noti.Name)
        {
            case "view_func_history_init":SetInitData();break;
            case "view_func_play_cards":OnPlayCards(noti.Body as PlayerCardsLog);break;
            case "view_b2_table_all_result_init":
            case "view_b2table_round_result_inti":
                View.CardsStatistics = null;
                Hide();
                break;
        }
    }

    #endregion

    private void SetInitData()
    {
        CardsStatisticsMgr csm = View.CardsStatistics;
        B2TableManager tableMgr = MgrHelper.TabelMgr;
        // With no table manager the list is emptied and the cached statistics are left as they
        // were.
        if (tableMgr == null)
        {
            View.InitLog(null);
            return;
        }

        // This is a reference comparison: the same statistics object means the rows already shown
        // are current.
        if (tableMgr.GetCardsStatisticsMgr()!=csm)
        {
            View.CardsStatistics = tableMgr.GetCardsStatisticsMgr();
            List<PlayerCardsLog> logList = View.CardsStatistics.GetLog();
            View.InitLog(logList);
        }
    }

    private void OnPlayCards(PlayerCardsLog cardLog)
    {
        // A null body, or a body of another type, is ignored.
        if(cardLog==null)
        {
            return;
        }
        View.OnPlayCards(cardLog);
    }

    public void Hide()
    {
        if(View.isActive())
        {
            View.Hide();
        }
    }
}
