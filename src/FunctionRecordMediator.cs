/*
 * Mediator for the card-record popup, which shows per rank and suit the cards the table's
 * statistics count as left. On the view's init notification it asks the statistics for the
 * remaining cards, passing the local player's hand. It does this only when the statistics object
 * differs from the one the view last used. Each played-cards notification then hides the played
 * cards one at a time. A round or game result drops the cached statistics and hides the view, so
 * the next opening rebuilds the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FunctionRecordMediator : Mediator, IMediator
{
    public const string NAME = "FunctionRecordMediator";

    public FunctionRecordMediator(FunctionRecordView mainView)
        : base(NAME, mainView)
    {
    }

    private FunctionRecordView View { get { return (FunctionRecordView)ViewComponent; } }

    /// <summary>
    /// Hides a showing popup, and otherwise asks UIView to show it, whose Active triggers
    /// SetInitData.
    /// </summary>
    public void OnClickRecordBtn()
    {
        if(View.isActive())
        {
            Hide();
        }
        else
        {
            UIView.ShowUI<FunctionRecordView>();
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
        list.Add("view_func_record_init");
        list.Add("view_func_play_cards");
        list.Add("view_b2table_round_result_inti");
        list.Add("view_b2_table_all_result_init");
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch(noti.Name)
        {
            case "view_func_record_init":SetInitData();break;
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
        // With no table, InitCard receives null, so every rank is set from a null card list.
        if (tableMgr==null)
        {
            View.InitCard(null);
            return;
        }

        if(tableMgr.GetCardsStatisticsMgr()!=csm)
        {
            View.CardsStatistics = tableMgr.GetCardsStatisticsMgr();
            // The Me seat's player must exist here, because its HandCard is passed into
            // GetLeftCards.
            Dictionary<enCardNum,List<CardVo>> cards = View.CardsStatistics.GetLeftCards(tableMgr.GetPlayer(enTableSite.Me).HandCard);
            View.InitCard(cards);
        }
    }

    private void OnPlayCards(PlayerCardsLog cardLog)
    {
        if(cardLog==null)
        {
            return;
        }
        // A log without cards has nothing to hide, so the grid stays as it is.
        if(cardLog.Cards==null)
        {
            return;
        }
        View.PlayCard(cardLog.Cards);
    }

    public void Hide()
    {
        if(View.isActive())
        {
            View.Hide();
        }
    }
}
