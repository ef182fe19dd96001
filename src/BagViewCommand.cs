/// <summary>
/// Turns the BagView carried by ui_bag_view into a registered BagMediator; BagViewRemoveCommand
/// removes the mediator named BagMediator when view_bag_remove arrives.
/// </summary>
public class BagViewCommand : SimpleCommand, ICommand
{
     public BagViewCommand():
        base()
    {
        
    }

     public override void Execute(INotification noti)
    {
        UnityEngine.Debug.Log("Command----->BagViewCommand.Execute()");
        
        BagView view = noti.Body as BagView;
        Mediator mediator = new BagMediator(view);
        AppFacade.Instance.RegisterMediator(mediator);
    }


}

public class BagViewRemoveCommand : SimpleCommand, ICommand
{
    public BagViewRemoveCommand() :
       base()
    {
        
    }
    
    public override void Execute(INotification noti)
    {
        UnityEngine.Debug.Log("Command----->BagViewRemoveCommand.Execute()");
        AppFacade.Instance.RemoveMediator("BagMediator");
    }
}
