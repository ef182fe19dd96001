/// <summary>
/// What a MessageBoxView shows: the text, and either the middle button alone (an OK box) or the
/// left and right buttons (cancel and confirm).
/// </summary>
public class MessageBoxCallback
{
    public MessageBoxLeftBtnCallback leftBtnCb;
    public MessageBoxRightBtnCallback rightBtnCb;
    public MessageBoxMiddleBtnCallback middleBtnCb;

    public string content = string.Empty;
}
