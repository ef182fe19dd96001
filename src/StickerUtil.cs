/*
 * Static helpers for the sticker screens. They derive a sticker's state, its upgrade costs and its
 * progress-bar values from the player's sticker data, the config proxy and the item counts. The
 * remaining helpers build resource names and text keys, or forward lookups to the native cache.
 * Several helpers search a level list for the entry matching the sticker's current level, and
 * return a large default when no entry matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class StickerUtil {

    /// <summary>
    /// Checks in priority order: equipped first, then owned (level above zero), then upgrading,
    /// then unowned. A pending upgrade end time is therefore only seen on level-zero stickers. None
    /// is returned only if no branch runs, which the else rules out.
    /// </summary>
    public static StickerState GetState(StickerInfoVo info)
    {
        StickerProxy proxy = AppFacade.Instance.RetrieveProxy(StickerProxy.NAME) as StickerProxy;
        int curSet = proxy.Sticker;

        StickerState state = StickerState.None;
        if (curSet == info.stickerId)
        {
            state = StickerState.Set;
        }
        else if (info.level > 0)
        {
            state = StickerState.Owner;
        }
        else if (info.upgradeEndDateline > 0)
        {
            state = StickerState.Upgrade;
        }
        else
        {
            state = StickerState.UnOwner;
        }

        return state;
    }

    public static int GetMaxLevel(int id)
    {
        ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        // The config key is built from the id, so id 7 looks up sticker_7.
        StickerCfgVo vo = proxy.Cfg.Sticker.list[string.Format("sticker_{0}", id)];
        return vo.max_level;
    }

    /// <summary>
    /// 获取快速升级花费钻石
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static int GetSpeedUpgradeCostGem(int time)
    {
        ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        float surplus = time - TimeUtil.GetUtcTime();
        double cost = Math.Ceiling(surplus / proxy.Cfg.Sticker.speed_up_per_gem);
        Debug.Log("upgrade_end_dateline = " + surplus);
        Debug.Log("speed_up_per_gem = " + proxy.Cfg.Sticker.speed_up_per_gem);
        Debug.Log("快速升级 cost = " + cost);
        return (int)cost;
    }

    /// <summary>
    /// 获取升级所需表情碎片是否足够
    /// </summary>
    /// <param name="info"></param>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static bool IsEnoughFragmentUpgrade(StickerInfoVo info, StickerCfgVo cfg)
    {
        int fgNum = ItemUtil.GetNum(cfg.fragment_item_id.ToString());
        int max = GetLeveMaxUpgradetFragmentQuantity(cfg, info.level);
        // Having exactly the required count is enough. Ten fragments against a requirement of ten
        // returns true.
        if (fgNum >= max)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取碎片进度条显示内容
    /// </summary>
    /// <param name="info"></param>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static string GetBarValue(StickerInfoVo info, StickerCfgVo cfg)
    {
        int fgNum = ItemUtil.GetNum(cfg.fragment_item_id.ToString());
        int max = GetLeveMaxUpgradetFragmentQuantity(cfg, info.level);

        return string.Format("{0} / {1}", fgNum, max);
    }

    /// <summary>
    /// 获取碎片进度条修理
    /// </summary>
    /// <param name="info"></param>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static float GetBarFillAmount(StickerInfoVo info, StickerCfgVo cfg)
    {
        // Level 4 and above always shows a full bar, before any upgrade or fragment check.
        if(info.level >= 4)
        {
            return 1;
        }
        if(info.isUpgrade())
        {
            return GetUpgadetBar(info, cfg);
        }
        int fgNum = ItemUtil.GetNum(cfg.fragment_item_id.ToString());
        int max = GetLeveMaxUpgradetFragmentQuantity(cfg, info.level);

        // Float division, so 3 fragments against 10 gives 0.3. Owning more than required gives a
        // value above 1.
        return (float)fgNum / max;
    }

    /// <summary>
    /// 获取表情当前等级升级到下一级_所需表情碎片数量
    /// </summary>
    /// <param name="vo"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetLeveMaxUpgradetFragmentQuantity(StickerCfgVo vo, int level)
    {
        foreach (KeyValuePair<string, StickerCfgLevelVo> kvp in vo.level_list)
        {
            if (level == kvp.Value.level)
            {
                return kvp.Value.fragment;
            }
        }
        // An unmatched level falls back to 10000 fragments, so the bar stays near empty and the
        // enough-fragments check fails.
        return 10000;
    }

    /// <summary>
    /// 获取表情当前等级升级到下一级_所需等待时间
    /// </summary>
    /// <param name="vo"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetLeveMaxUpgradetTimes(StickerCfgVo vo, int level)
    {
        foreach (KeyValuePair<string, StickerCfgLevelVo> kvp in vo.level_list)
        {
            if (level == kvp.Value.level)
            {
                return kvp.Value.time;
            }
        }
        // An unmatched level falls back to 1000 seconds as the full upgrade duration.
        return 1000;
    }

    /// <summary>
    /// 获取升级的进度条
    /// </summary>
    /// <param name="info"></param>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public static float GetUpgadetBar(StickerInfoVo info, StickerCfgVo cfg)
    {
        // Elapsed time over the full duration. For example, maxtime 3600 with 900 seconds left
        // gives (3600 - 900) / 3600 = 0.75.
        int curtime = info.upgradeEndDateline - TimeUtil.GetUtcTime();
        int maxtime = GetLeveMaxUpgradetTimes(cfg, info.level);
        Debug.LogFormat("curtime = {0}, maxtime = {1}, cur/max = {2}", curtime, maxtime, (float)(maxtime - curtime) / maxtime);
        return (float)(maxtime - curtime) / maxtime;
    }

    /// <summary>
    /// 表情正在升级_进度条文字
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public static string GetUpgadetBarValue(StickerInfoVo info)
    {
        return TimeUtil.TimeSpan2Hms(info.upgradeEndDateline - TimeUtil.GetUtcTime());
    }

    public static string GetIcon(int id)
    {
        return Singleton<NativeCache>.Instance.GetStickerIcon(id);
    }

    public static string GetFragmentIcon(int id)
    {
        return Singleton<NativeCache>.Instance.GetFragmentIcon(id);
    }

    public static string GetmSmilieIcon(int id)
    {
        return Singleton<NativeCache>.Instance.GetStickerSmilieIcon(id);
    }

    public static string GetName(int id)
    {
        return Singleton<NativeCache>.Instance.GetStickerName(id);
    }

    public static string GetDesc(int id)
    {
        return Singleton<NativeCache>.Instance.GetStickerDesc(id);
    }

    public static string GetGameIcon(int id, int type)
    {
        return Singleton<NativeCache>.Instance.GetStickerGameIcon(id, type);
    }

    public static Sprite GetGameIconSprite(int id, int type)
    {
        string icon = Singleton<NativeCache>.Instance.GetStickerGameIcon(id, type);
        return PathUtil.GetStickerIcon(icon);
    }

    public static string GetGameAnimation(int id, int type, int stickerLevel)
    {
        // Joins the three numbers into a name: id 3, type 1, level 2 gives sticker_3_1_2.
        return string.Format("sticker_{0}_{1}_{2}", id, type, stickerLevel);
    }

    /// <summary>
    /// 状态标签图标
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public static string GetStateIcon(StickerState state)
    {
        // None gets the fixed name ending in 4. Every other state uses its enum integer as the
        // suffix.
        if (StickerState.None == state)
        {
            Debug.LogFormat("all sticker not StickerState.None(0) !");
            return "ty_ztz_4";
        }

        return string.Format("ty_ztz_{0}", (int)state);
    }

    /// <summary>
    /// 获取表情升级效果描述
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static string GetUpgradeEffectDesc(int level)
    {
        // Text keys are numbered by level, so the upgrade view's before and after panels read two
        // adjacent keys.
        string key = string.Format("text_sticker_upgrade_effect_{0}", level);
        string content = StringUtil.GetI18nText(key);
        Debug.LogFormat("----- GetUpgradeEffectDesc  level : {0}, desc : {1}", level, content);
        return content;
    }
}
