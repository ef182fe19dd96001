/*
 * The text to show for a server error code, from NativeCache's error table (the code itself when
 * the table has no text for it).
 */
public class ErrorUtil
{
    public static string GetError(string code)
    {
        return Singleton<NativeCache>.Instance.GetMsgErrorText(code);
    }
}
