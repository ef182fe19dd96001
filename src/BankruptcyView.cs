/*
 * Shows the bankruptcy popup and lets the player leave it for the task screen or the store's
 * purchase tab. The view's constructor registers the two bankruptcy commands and sets the prefab
 * path. Awake sends the Bankruptcy command with the view as its body, then wires the buttons.
 * Active sends the Init notification, which BankruptcyMediator handles. The m_playing flag makes
 * Active and Hide ignore calls while a popup or fade animation is running.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BankruptcyMediator : Mediator
{
    public new const string NAME = "BankruptcyMediator";

    public BankruptcyMediator(BankruptcyView mainView) : base(NAME, mainView)
    {
    }

    // Type casted view component.
    BankruptcyView View
    {
        get { return (BankruptcyView)ViewComponent; }
    }

    // Called when the Mediator is registered.
    public override void OnRegister()
    {
        base.OnRegister();
    }

    // List all notifications that Mediator is interested in.
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(ViewComponentNotify.Bankruptcy.Init);
        return list;
    }

    // Handle all notifications this Mediator is interested in.
    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case ViewComponentNotify.Bankruptcy.Init:
                SetInitData();
                break;
        }
    }

    private void SetInitData()
    {
        
    }
}

public class BankruptcyView : UIView
{
    public BankruptcyView() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = PathUtil.GetHallUIPath("UIBankrupt");
        // Registering here, in the constructor, means the command is already mapped when Awake
        // sends CommandComponentNotify.Bankruptcy.
        AppFacade.Instance.RegisterCommand(CommandComponentNotify.Bankruptcy, typeof(BankruptcyCommand));
        AppFacade.Instance.RegisterCommand(CommandComponentNotify.CloseBankruptcy, typeof(BankruptcyCloseCommand));
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        // The view itself is the notification body, so the command receives this instance.
        AppFacade.Instance.SendNotification(CommandComponentNotify.Bankruptcy, this);

        var btnMission = GoHelper.Get<Button>(transform, "btn_mission");
        // Clearing listeners first keeps handlers from stacking if Awake runs again on the same
        // buttons.
        btnMission.onClick.RemoveAllListeners();
        btnMission.onClick.AddListener(() =>
        {
            // Hide runs the fade, and ShowUI is called at once without waiting for the fade to
            // finish.
            Hide();
            UIView.ShowUI<TaskView>();
        });

        var btnBuy = GoHelper.Get<Button>(transform, "btn_buy");
        btnBuy.onClick.RemoveAllListeners();
        btnBuy.onClick.AddListener(() =>
        {
            Hide();
            UIView.ShowUI<StoreView>(StoreTab.Purchase);
        });
    }

    public override void Active()
    {
        base.Active();
        // If the open animation is still playing, Active returns early and does not send Init
        // again.
        if (m_playing)
            return;

        m_playing = true;
        AppFacade.Instance.SendNotification(ViewComponentNotify.Bankruptcy.Init);
        PopupHelper.Popup(transform.Find("node_content"), () => { m_playing = false; });
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        // A Hide that arrives during the popup or fade animation is dropped, not queued, so the
        // view stays open.
        if (m_playing)
            return;

        m_playing = true;
        PopupHelper.Fade(transform.Find("node_content"), () =>
        {
            m_playing = false;
            // base.Hide runs only after the fade completes, so the content stays visible while it
            // fades.
            base.Hide();
        });
    }
}
