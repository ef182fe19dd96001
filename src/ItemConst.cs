/*
 * Holds the string ids of item types, the type-tab keys and the reward-type names that the bag
 * code compares against, plus a color lookup by quality.
 */
using UnityEngine;

public class ItemConst
{
    /// <summary>
    /// Item ids are strings because they are compared with string typeId values.
    /// </summary>
    public const string RenameCard = "1";
    public const string ReSign = "2";
    public const string WoodKey = "3";
    public const string SilverKey = "4";
    public const string GoldKey = "5";
    public const string DiamondKey = "6";
    public const string MonthCard = "7";
    public const string DoubleExp_4h = "8";
    public const string DoubleExp_24h = "9";
    public const string DoubleExp_7d = "10";
    public const string Box = "11";
    public const string WoodBox = "12";
    public const string SliverBox = "13";
    public const string GoldBox = "14";
    public const string DiamonBox = "15";
    public const string RecordCardTool_4h = "16";
    public const string RecordCardTool_24h = "17";
    public const string RecordCardTool_7d = "18";
    public const string HistoryRecordTool_4h = "19";
    public const string HistoryRecordTool_24h = "20";
    public const string HistoryRecordTool_7d = "21";
    public const string HighLevelAIAutoTool = "22";
    public const string PlayTipsTool = "23";
    public const string Eraser = "24";

    public const string TypeTab_Function = "function";
    public const string TypeTab_Box = "box";
    public const string TypeTab_StickerFragment = "sticker_fragment";

    /// <summary>
    /// Compared with RewardVo.type: ShowResultBagItem checks for item, and ItemMiniItemView and
    /// ItemGeneralVo switch to title artwork for title.
    /// </summary>
    public const string RewardType_Item = "item";
    public const string RewardType_Currency = "currency";
    public const string RewardType_Title = "title";
    public const string RewardType_Guild = "guild";

    /// <summary>
    /// BagView uses this to color the unlock line; it only forwards to ColorUtil.
    /// </summary>
    public static Color getColor(enQuality quality)
    {
        return ColorUtil.GetColor(quality);
    }
}
