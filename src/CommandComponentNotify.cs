/*
 * Names of the commands that views register, equal to their NotiConst values.
 */
public class CommandComponentNotify
{
    public const string Bankruptcy = NotiConst.COMMAND_BANKRUPTCY;
    public const string CloseBankruptcy = NotiConst.COMMAND_CLOSE_BANKRUPTCY;
}
