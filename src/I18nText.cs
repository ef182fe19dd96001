/*
 * Keys of texts in NativeCache's i18n table that code names as constants.
 */
public class I18nText
{
    public const string text_rank_rich = "text_rank_rich";
    public const string text_rank_win = "text_rank_win";
    public const string text_rank_rp = "text_rank_rp";
    public const string text_rank_guide = "text_rank_guide";
    public const string text_rank_reward_null = "text_rank_reward_null";
}
