/// <summary>
/// Holds the three guild role names as static strings: leader, coleader and member.
/// </summary>
public class GuildConst
{
    public static string Leader = "leader";
    public static string Coleader = "coleader";
    public static string Member = "member";
}
