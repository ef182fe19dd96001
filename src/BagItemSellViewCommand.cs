/// <summary>
/// Does for the sell view what the bag commands do: one command wraps the notified BagItemSellView
/// in a newly registered BagItemSellMediator, and the other removes the mediator named
/// BagItemSellMediator.
/// </summary>
public class BagItemSellViewCommand : SimpleCommand, ICommand
{
     public BagItemSellViewCommand():
        base()
    {
        
    }

     public override void Execute(INotification noti)
    {
        UnityEngine.Debug.Log("Command----->BagItemSellViewCommand.Execute()");
        
        // Any other body casts to null and is still passed to the mediator.
        BagItemSellView view = noti.Body as BagItemSellView;
        Mediator mediator = new BagItemSellMediator(view);
        AppFacade.Instance.RegisterMediator(mediator);
    }
}

public class BagItemSellViewRemoveCommand : SimpleCommand, ICommand
{
    public BagItemSellViewRemoveCommand() :
       base()
    {
        
    }
    
    public override void Execute(INotification noti)
    {
        UnityEngine.Debug.Log("Command----->BagItemSellViewRemoveCommand.Execute()");
        AppFacade.Instance.RemoveMediator("BagItemSellMediator");
    }
}
