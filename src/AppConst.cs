/*
 * App-wide switches and settings.
 */
public class AppConst
{
    /// <summary>
    /// When true, GameManager.CheckUpdate unpacks and downloads resources before loading goes on.
    /// </summary>
    public static bool UpdateMode = false;

    /// <summary>
    /// Whether calls go to the Android SDK; SdkManager.Awake sets it from the platform.
    /// </summary>
    public static bool OpenSDK = false;

    /// <summary>
    /// The loading progress reached when the player's data starts to load (after "userLogin",
    /// 57); ProtocolMgr spreads the rest up to 100 over its requests.
    /// </summary>
    public const int LoadingCfg2Msg = 57;

    /// <summary>
    /// Base URL of the HTTP servers.
    /// </summary>
    public static string WebUrl = "https://api.example/";
}
