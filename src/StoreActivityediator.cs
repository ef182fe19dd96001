/*
 * Mediator for the store activity view. It listens only for the init notification. On that
 * notification it reads the store and user proxies and, when both exist, passes the store filter
 * to the view. The user proxy is fetched only for this existence check.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class StoreActivityediator : Mediator
{
    public new const string NAME = "StoreActivityediator";

    /// <summary>
    /// Registers under NAME, which hides the base constant so lookups by this class's name find
    /// this mediator.
    /// </summary>
    public StoreActivityediator(StoreActivityView mainView)
        : base(NAME, mainView)
    {
    }

    private StoreActivityView View
    {
        get { return (StoreActivityView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("view_store_activity_init");
        return list;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            // open
            case "view_store_activity_init":
                InitView();
                break;
        }
    }

    void InitView()
    {
        StoreProxy storeProxy = AppFacade.Instance.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        // Both proxies must be present. If either is missing, the view is left uninitialised, with
        // no error.
        if (storeProxy != null && userProxy != null)
        {
            this.View.OnInitView(storeProxy.Filter);
        }
    }
}
