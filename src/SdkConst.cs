/// <summary>
/// SDK回调
/// </summary>
public class SdkConst
{
    /// <summary>
    /// 成功
    /// </summary>
    public const int SUCCESS = 0;

    /// <summary>
    /// SDK初始化回调
    /// </summary>
    public const string CB_INIT_SDK = "InitSDK";

    /// <summary>
    /// SDK登录回调
    /// </summary>
    public const string CB_LOGIN = "Login";

    /// <summary>
    /// SDK注销回调
    /// </summary>
    public const string CB_LOGOUT = "Logout";

    /// <summary>
    /// SDK支付回调
    /// </summary>
    public const string CB_PAY = "Pay";

    /// <summary>
    /// SDK退出游戏回调
    /// </summary>
    public const string CB_EXIT_SDK = "ExitSdk";
}

/// <summary>
/// Envelope of every SDK callback, filled from JSON in SdkCallbackMessage. The field names must
/// match the JSON keys for deserialization to fill them.
/// </summary>
public class CallbackObject
{
    /// <summary>
    /// Compared with SdkConst.SUCCESS, where 0 means success.
    /// </summary>
    public int Code;
    /// <summary>
    /// Chooses the handler in the switch of SdkCallbackMessage.
    /// </summary>
    public string CallbackType;
    /// <summary>
    /// Handler payload, plain text or nested JSON depending on the type.
    /// </summary>
    public string Data;

}
