/*
 * Describes VIP benefits by pairing cached text and icons with per-level configuration values.
 * Each enVipBenefit's integer value is the key into a level's benefit table, so GetEffectValue,
 * GetBenefitDesc and GetVipMinLevel all depend on the enum order. A benefit counts as granted only
 * when its value is positive. GetVipMinLevel walks levels upward from zero to find the first one
 * that grants it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Members take implicit values 0 to 9, matching the trailing comments; reordering or inserting a
/// member changes which config entry each one reads.
/// </summary>
public enum enVipBenefit
{
    enGiftReward, //0

    enFriendNum,//1

    enPrerogativeStore,//2

    enGuildCreateFree,//3

    enGemExtraRate,//4

    enGuildDonateGem,//5

    enSignRewardDouble,//6

    enBankruptcyAdd,//7

    enOnlineRewardRate,//8

    enStoreDiscount//9
}

public class VipUtil
{
    public static string GetName(enVipBenefit benefit)
    {
        return Singleton<NativeCache>.Instance.GetVipName(benefit);
    }
    public static Sprite GetIcon(enVipBenefit benefit)
    {
        string icon = Singleton<NativeCache>.Instance.GetVipIcon(benefit);
        return PathUtil.GetVipBenefitIcon(icon);
    }

    /// <summary>
    /// Fills the cached description's placeholder with the level's value, adjusted for two
    /// benefits. Online reward shows value+1, and store discount shows (100-value)/10 with integer
    /// division, so 20 gives 8 and 25 gives 7.
    /// </summary>
    public static string GetBenefitDesc(VipCfgVo cfg, enVipBenefit benefit)
    {
        switch (benefit)
        {
            case enVipBenefit.enGiftReward:
                return Singleton<NativeCache>.Instance.GetVipGiftDesc(cfg.level);
            case enVipBenefit.enFriendNum:
                return string.Format(Singleton<NativeCache>.Instance.GetVipDesc(benefit), cfg.benefit[(int)benefit].value);
            case enVipBenefit.enPrerogativeStore:
                return Singleton<NativeCache>.Instance.GetVipDesc(benefit);
            case enVipBenefit.enGuildCreateFree:
                return Singleton<NativeCache>.Instance.GetVipDesc(benefit);
            case enVipBenefit.enGemExtraRate:
                return string.Format(Singleton<NativeCache>.Instance.GetVipDesc(benefit), cfg.benefit[(int)benefit].value);
            case enVipBenefit.enGuildDonateGem:
                return Singleton<NativeCache>.Instance.GetVipDesc(benefit);
            case enVipBenefit.enSignRewardDouble:
                return Singleton<NativeCache>.Instance.GetVipDesc(benefit);
            case enVipBenefit.enBankruptcyAdd:
                return string.Format(Singleton<NativeCache>.Instance.GetVipDesc(benefit), cfg.benefit[(int)benefit].value);
            case enVipBenefit.enOnlineRewardRate:
                return string.Format(Singleton<NativeCache>.Instance.GetVipDesc(benefit), cfg.benefit[(int)benefit].value + 1);
            case enVipBenefit.enStoreDiscount:
                return string.Format(Singleton<NativeCache>.Instance.GetVipDesc(benefit), (100 - cfg.benefit[(int)benefit].value) / 10);
            // Only reached for values outside the declared members; it logs and returns an empty
            // string.
            default:
                Debug.LogFormat("Vip Error, Invalid vip benefit = {0}", benefit);
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Stops at the first level for which getVipVo returns null; 999 means no configured level
    /// grants the benefit.
    /// </summary>
    public static int GetVipMinLevel(enVipBenefit benefit)
    {
        ConfigProxy configPxoxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        int level = 0;
        VipCfgVo cfg = configPxoxy.Cfg.User.getVipVo(level);
        while (cfg != null)
        {
            if (IsEffect(cfg, benefit))
            {
                return level;
            }
            level++;
            cfg = configPxoxy.Cfg.User.getVipVo(level);
        }
        return 999;
    }

    public static bool IsEffect(VipCfgVo cfg, enVipBenefit benefit)
    {
        int effectValue = GetEffectValue(cfg, benefit);
        return effectValue > 0;
    }
    
    /// <summary>
    /// Gift reward counts the level's reward entries; every other benefit reads its table value,
    /// and a missing key yields 0, meaning not granted.
    /// </summary>
    public static int GetEffectValue(VipCfgVo cfg, enVipBenefit benefit)
    {
        switch (benefit)
        {
            case enVipBenefit.enGiftReward:
                return cfg.reward.Count;
            case enVipBenefit.enFriendNum:
            case enVipBenefit.enPrerogativeStore:
            case enVipBenefit.enGuildCreateFree:
            case enVipBenefit.enGemExtraRate:
            case enVipBenefit.enGuildDonateGem:
            case enVipBenefit.enSignRewardDouble:
            case enVipBenefit.enBankruptcyAdd:
            case enVipBenefit.enOnlineRewardRate:
            case enVipBenefit.enStoreDiscount:
                int type = (int)benefit;
                if (cfg.benefit.ContainsKey(type))
                {
                    return cfg.benefit[type].value;
                }
                break;
            default:
                Debug.LogFormat("Vip Error, Invalid vip benefit = {0}", benefit);
                return 0;
        }
        return 0;
    }

    public static Dictionary<int, VipHelpCfgVo> GetHelpDesc()
    {
        return Singleton<NativeCache>.Instance.GetVipHelp();
    }
}
