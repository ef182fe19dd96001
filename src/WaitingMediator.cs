/*
 * Ends the wait of the WaitingView when one of the actions it listens for arrives: SocketMgr sends
 * every incoming action through view_waiting_noti. The view hides and the wait's callback runs once.
 */
using System.Collections.Generic;

public class WaitingMediator : Mediator
{
    public new const string NAME = "WaitingMediator";

    public WaitingMediator(WaitingView view) : base(NAME, view)
    {
    }

    WaitingView View
    {
        get { return (WaitingView)ViewComponent; }
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> lst = new List<string>();
        lst.Add("view_waiting_noti");
        return lst;
    }

    public override void HandleNotification(INotification noti)
    {
        switch (noti.Name)
        {
            case "view_waiting_noti":
                OnAction(noti.Body as string);
                break;
        }
    }

    void OnAction(string action)
    {
        WaitingContent content = View.Content;
        if (content == null || !content.ListenList.Contains(action))
        {
            return;
        }
        View.Content = null;
        View.Hide();
        if (content.CallBack != null)
        {
            content.CallBack();
        }
    }
}
