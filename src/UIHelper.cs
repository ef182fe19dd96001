/*
 * Shortcuts for the common message boxes and checks.
 */
using UnityEngine;

public class UIHelper
{
    /// <summary>
    /// An OK box; the callback, if any, runs when it is pressed.
    /// </summary>
    public static void ShowMsgBoxWithMiddleBtn(string content, MessageBoxMiddleBtnCallback callback = null)
    {
        MessageBoxCallback data = new MessageBoxCallback();
        data.content = content;
        data.middleBtnCb = callback != null ? callback : delegate () { };
        UIView.ShowUI<MessageBoxView>(data);
    }

    /// <summary>
    /// An OK box that quits the game.
    /// </summary>
    public static void ShowMsgBoxWithQuit(string content)
    {
        ShowMsgBoxWithMiddleBtn(content, delegate () { Application.Quit(); });
    }

    /// <summary>
    /// Shows the text of a server error: the local text of its code, else the server's message.
    /// </summary>
    public static void ShowNetMsgError(enServerType serverType, NetMsgError msgError)
    {
        string code = string.Empty;
        string message = string.Empty;
        if (msgError != null && msgError.error != null)
        {
            code = msgError.error.code ?? string.Empty;
            message = msgError.error.message;
        }
        Debug.LogFormat("{0} error {1}: {2}", serverType, code, message);
        string text = ErrorUtil.GetError(code);
        if (string.IsNullOrEmpty(text) || text == code)
        {
            text = string.IsNullOrEmpty(message) ? code : message;
        }
        TipsNoticeView.getInstance.ShowTips(text);
    }

    /// <summary>
    /// True when the user has at least cost gems; otherwise tells the user so.
    /// </summary>
    public static bool IsEnoughGemCost(int cost)
    {
        UserProxy userProxy = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        if (userProxy.UserInfo.gem >= cost)
        {
            return true;
        }
        TipsNoticeView.getInstance.ShowTips(ErrorUtil.GetError("NOT_ENOUGH_GEM"));
        return false;
    }
}
