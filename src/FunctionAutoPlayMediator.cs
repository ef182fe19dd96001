/*
 * Relays settings and table events to the auto-play popup. On the view's init notification it
 * reads SettingProxy to choose the low or high AI animation. On the hand-cards notification it
 * fits the card mask over the hand. On any of three table move or result notifications it hides
 * the popup if it is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FunctionAutoPlayMediator : Mediator, IMediator
{
    public const string NAME = "FunctionAutoPlayMediator";

    public FunctionAutoPlayMediator(FunctionAutoPlayView mainView)
        : base(NAME, mainView)
    {
    }

    /// <summary>
    /// Casts the component given to the base constructor back to the auto-play view.
    /// </summary>
    private FunctionAutoPlayView View { get { return (FunctionAutoPlayView)ViewComponent; } }

    #region IMediator

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_func_auto_play_init");
        list.Add("view_func_hands_cards_transform");
        list.Add("view_b2_table_all_move");
        list.Add("view_b2_table_all_result_init");
        list.Add("view_b2table_round_result_inti");

        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            // The view sends this from Active after a short delay, so the nodes it found in Awake
            // are already set.
            case "view_func_auto_play_init":SetInitData();break;
            case "view_func_hands_cards_transform":UpdateCardsMask(noti.Body as Transform);break;
            case "view_b2_table_all_result_init":
            // All three table events share one outcome, so they fall through to a single Hide.
            case "view_b2table_round_result_inti":
            case "view_b2_table_all_move":
                Hide();
                break;
        }
    }

    #endregion

    private void SetInitData()
    {
        // IsHighLevelAI true shows node_high_ai and hides node_low_ai, and false does the reverse.
        var app = AppFacade.Instance.RetrieveProxy(SettingProxy.NAME) as SettingProxy;
        View.SetAIAnimator(app.IsHighLevelAI);
    }

    private void UpdateCardsMask(Transform handcards)
    {
        View.AdaptiveRect(handcards);
    }

    private void Hide()
    {
        // Hide is called only on an active view, so repeated table events don't hide it twice.
        if (View.isActive())
        {
            View.Hide();
        }
    }
}
