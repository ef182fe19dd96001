/// <summary>
/// Holds the achievement id that TaskMediator gives per-level content text instead of one shared
/// text.
/// </summary>
public class AchievementConst
{
    public const int NewPlayerID = 11;
}
