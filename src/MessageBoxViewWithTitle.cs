/*
 * The message box with a title line; its data is a MessageBoxTitleCallback.
 */
public class MessageBoxViewWithTitle : MessageBoxView
{
    public MessageBoxViewWithTitle()
    {
        uiPath = PathUtil.GetHallUIPath("UIMessageBoxTitle");
    }

    protected override void SetData()
    {
        MessageBoxTitleCallback cb = data as MessageBoxTitleCallback;
        SetValue(cb.title, cb.content, cb.leftBtnCb, cb.rightBtnCb, cb.middleBtnCb);
    }
}
