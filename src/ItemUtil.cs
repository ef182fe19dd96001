/*
 * Item and reward helpers for the bag, store, box and reward screens. The item types come from
 * ConfigProxy, names, descriptions and icons from NativeCache, the owned counts from ItemProxy.
 * Rewards are "item" (type id = item type id), "currency" (1 coin, 2 gem), "title" (title id) or
 * "guild"; the last two and currency take their texts from the Configs/item rows
 * "currency_{id}" and "guild_{id}".
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemUtil
{
    public static string GetName(string typeId)
    {
        return Singleton<NativeCache>.Instance.GetItemName(typeId);
    }

    public static string GetDesc(string typeId)
    {
        return Singleton<NativeCache>.Instance.GetItemDesc(typeId);
    }

    public static Sprite GetItemSprite(string typeId)
    {
        return PathUtil.GetItemIcon(Singleton<NativeCache>.Instance.GetItemIcon(typeId));
    }

    /// <summary>
    /// The colour of the item's rarity.
    /// </summary>
    public static Color GetColor(string typeId)
    {
        ItemCfgVo cfg = GetCfg(typeId);
        enQuality quality = cfg == null ? enQuality.enQuality_White : (enQuality)cfg.rarity;
        return ColorUtil.GetColor(quality);
    }

    /// <summary>
    /// The frame behind an item of this rarity.
    /// </summary>
    public static Sprite GetColorBg(enQuality quality)
    {
        return PathUtil.GetImage(string.Format("img_quality_{0}", (int)quality));
    }

    /// <summary>
    /// Which row BagItemViewHelper builds for an item in the bag: the rename, month and double EXP
    /// cards by id, then boxes, items to use, items to sell, and the rest (no button).
    /// </summary>
    public static enItemType GetItemType(string typeId)
    {
        if (IsRenameCard(typeId))
        {
            return enItemType.enItemType_RenameCard;
        }
        if (typeId == ItemConst.MonthCard)
        {
            return enItemType.enItemType_MonthCard;
        }
        if (typeId == ItemConst.DoubleExp_4h || typeId == ItemConst.DoubleExp_24h || typeId == ItemConst.DoubleExp_7d)
        {
            return enItemType.enItemType_DoubleExpCard;
        }
        ItemCfgVo cfg = GetCfg(typeId);
        if (cfg == null)
        {
            return enItemType.enItemType_Other;
        }
        if (cfg.type == ItemConst.TypeTab_Box)
        {
            return enItemType.enItemType_Box;
        }
        if (cfg.can_use)
        {
            return enItemType.enItemType_Normal;
        }
        if (cfg.can_sell)
        {
            return enItemType.enItemType_Sell;
        }
        return enItemType.enItemType_Other;
    }

    public static bool IsBox(string typeId)
    {
        ItemCfgVo cfg = GetCfg(typeId);
        return cfg != null && cfg.type == ItemConst.TypeTab_Box;
    }

    public static bool IsRenameCard(string typeId)
    {
        return typeId == ItemConst.RenameCard;
    }

    public static bool IsGem(string type, int typeId)
    {
        return type == ItemConst.RewardType_Currency && typeId == 2;
    }

    public static bool IsCoin(string type, int typeId)
    {
        return type == ItemConst.RewardType_Currency && typeId == 1;
    }

    /// <summary>
    /// How many of the item the player owns.
    /// </summary>
    public static int GetNum(string typeId)
    {
        ItemProxy proxy = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
        int num = 0;
        foreach (BagItemVo vo in proxy.GetItems())
        {
            if (vo.typeId == typeId)
            {
                num += vo.GetNum();
            }
        }
        return num;
    }

    /// <summary>
    /// The item type id of the key a box needs (its data.key).
    /// </summary>
    public static int GetKeyTypeId(string boxTypeId)
    {
        return GetCfg(boxTypeId).GetBoxKey();
    }

    /// <summary>
    /// How many keys for this box the player owns, or -1 when the box needs none.
    /// </summary>
    public static int GetKeyNum(string boxTypeId)
    {
        ItemCfgVo cfg = GetCfg(boxTypeId);
        if (cfg == null || cfg.data == null || cfg.data.key <= 0)
        {
            return -1;
        }
        return GetNum(cfg.data.key.ToString());
    }

    /// <summary>
    /// The effect prefab played when the box opens.
    /// </summary>
    public static string GetBoxEffectItem(string boxTypeId)
    {
        return Singleton<NativeCache>.Instance.GetItemEffect(boxTypeId);
    }

    /// <summary>
    /// Display data of a reward, or null when its type or id is unknown.
    /// </summary>
    public static ItemGeneralVo GetItemGeneralVo(RewardCfgVo reward)
    {
        NativeCache cache = Singleton<NativeCache>.Instance;
        string id = reward.type_id.ToString();
        ItemGeneralVo vo = new ItemGeneralVo();
        vo.RewardType = reward.type;
        vo.Id = id;
        vo.Rarity = enQuality.enQuality_White;

        if (reward.type == ItemConst.RewardType_Item)
        {
            ItemCfgVo cfg = GetCfg(id);
            if (cfg == null)
            {
                return null;
            }
            vo.Name = cache.GetItemName(id);
            vo.Desc = cache.GetItemDesc(id);
            vo.SetIcon(cache.GetItemIcon(id));
            vo.SetMiniIcon(cache.GetItemIcon(id));
            vo.Rarity = (enQuality)cfg.rarity;
        }
        else if (reward.type == ItemConst.RewardType_Title)
        {
            vo.Name = cache.GetTitleName(reward.type_id);
            vo.Desc = cache.GetTitleDescText(reward.type_id);
            vo.SetIcon(cache.GetImgName(reward.type_id));
        }
        else if (reward.type == ItemConst.RewardType_Currency || reward.type == ItemConst.RewardType_Guild)
        {
            string key = string.Format("{0}_{1}", reward.type, id);
            vo.Name = cache.GetItemName(key);
            vo.Desc = cache.GetItemDesc(key);
            vo.SetIcon(cache.GetItemIcon(key));
            vo.SetMiniIcon(cache.GetItemIcon(key));
        }
        else
        {
            return null;
        }
        return vo;
    }

    /// <summary>
    /// The rewards as "name×quantity" joined by commas, for the tips.
    /// </summary>
    public static string GetRewardTips(List<RewardCfgVo> rewards)
    {
        List<string> parts = new List<string>();
        foreach (RewardCfgVo reward in rewards)
        {
            ItemGeneralVo vo = GetItemGeneralVo(reward);
            if (vo != null)
            {
                parts.Add(string.Format("{0}×{1}", vo.Name, reward.quantity));
            }
        }
        return string.Join(",", parts.ToArray());
    }

    public static string GetRewardTips(List<RewardVo> rewards)
    {
        return GetRewardTips(ObjectUtil.RewardVo2RewardCfgVo(rewards));
    }

    private static ItemCfgVo GetCfg(string typeId)
    {
        ConfigProxy proxy = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        return proxy.GetItem(typeId);
    }
}
