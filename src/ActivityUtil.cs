/*
 * Helpers for the server-wide activities (eventInfo). The type id of an activity is an enActivity
 * number; its texts and images come from NativeCache (Configs/activity). param1 is the goal of an
 * activity and param2 its reward amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityUtil
{
    public static string GetTitle(enActivity type)
    {
        return Singleton<NativeCache>.Instance.GetActivityName(type);
    }

    /// <summary>
    /// The bar image of the activity list and the hall ads.
    /// </summary>
    public static string GetIcon(enActivity type)
    {
        return Singleton<NativeCache>.Instance.GetActivityIcon(type);
    }

    public static string GetIconMini(enActivity type)
    {
        return Singleton<NativeCache>.Instance.GetActivityIconMini(type);
    }

    public static Sprite GetRewardIconSprite(enActivity type)
    {
        return PathUtil.GetItemIcon(Singleton<NativeCache>.Instance.GetActivityRewardIcon(type));
    }

    public static string GetRewaradValue(DailyActivityVo activity)
    {
        return activity.param2;
    }

    /// <summary>
    /// Which eventDetail answer the activity has: a player rank list, a guild rank list, the
    /// player's own progress, or nothing more than the activity.
    /// </summary>
    public static enActivityDatail GetDatailType(enActivity type)
    {
        switch (type)
        {
            case enActivity.enRank_WinningStreak:
            case enActivity.enRank_Win:
            case enActivity.enRank_Gem:
            case enActivity.enRank_Exp:
            case enActivity.enRank_Consume:
            case enActivity.enRank_Gift:
            case enActivity.enRank_Box:
            case enActivity.enRank_Wanko:
                return enActivityDatail.enRank;
            case enActivity.enRank_Guild:
                return enActivityDatail.enGuildRank;
            case enActivity.enStake:
            case enActivity.enExp:
            case enActivity.enRechargeAny:
            case enActivity.enRechargeGem:
            case enActivity.enConsumeGem:
            case enActivity.enWinGem:
            case enActivity.enWeeklyGem:
                return enActivityDatail.enPersion;
            default:
                return enActivityDatail.enNormal;
        }
    }

    /// <summary>
    /// Activities about buying, which the store lists among its offers.
    /// </summary>
    public static bool IsStoreActivy(enActivity type)
    {
        switch (type)
        {
            case enActivity.enRecharge:
            case enActivity.enOnSale:
            case enActivity.enRechargeAny:
            case enActivity.enRechargeGem:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The activities that playing at the table advances, in list order.
    /// </summary>
    public static List<DailyActivityVo> GetGameList(List<DailyActivityVo> list)
    {
        List<DailyActivityVo> games = new List<DailyActivityVo>();
        foreach (DailyActivityVo activity in list)
        {
            switch ((enActivity)int.Parse(activity.typeId))
            {
                case enActivity.enRank_WinningStreak:
                case enActivity.enRank_Win:
                case enActivity.enRank_Exp:
                case enActivity.enRank_Gift:
                case enActivity.enRank_Wanko:
                case enActivity.enStake:
                case enActivity.enExp:
                case enActivity.enWinGem:
                    games.Add(activity);
                    break;
            }
        }
        return games;
    }

    /// <summary>
    /// The description of a normal or progress activity: {0} goal, {1} reward.
    /// </summary>
    public static string GetTextContent(DailyActivityVo info)
    {
        string desc = Singleton<NativeCache>.Instance.GetActivityDesc((enActivity)int.Parse(info.typeId));
        return string.Format(desc, info.param1, info.param2);
    }

    /// <summary>
    /// The description followed by the player's progress.
    /// </summary>
    public static string GetTextContent(DailyActivityPersionDatailRes res)
    {
        string progress = string.Format(StringUtil.GetI18nText("txt_activity_progress"), res.result.data.value);
        return GetTextContent(res.result.info) + " " + progress;
    }

    /// <summary>
    /// The description of a rank activity: {0} the value needed to be ranked, {1} the player's (or
    /// guild's) value, {2} the rank, "-" when not ranked.
    /// </summary>
    public static string GetTextContent(DailyActivityVo info, int limit, int value, int rank)
    {
        string desc = Singleton<NativeCache>.Instance.GetActivityDesc((enActivity)int.Parse(info.typeId));
        return string.Format(desc, limit, value, rank > 0 ? rank.ToString() : "-");
    }
}
