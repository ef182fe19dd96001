/*
 * Plain data classes that hold the game's configuration: avatars, VIP benefits, titles, month
 * cards, invites, gifts, room timers, zones, sign-in, bankruptcy aid, stickers, items, ranks,
 * events, missions, achievements, online rewards and asset lists. Property names are snake_case,
 * so any name-based loader must see the same keys. Reward lists throughout reuse RewardCfgVo. Only
 * ItemCfgVo.GetBoxKey and AchievementCfgVo.GetLevelInfo contain logic; everything else is get/set
 * storage.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AvatarCfgVo {
    public int id { get; set; }
    public string gender { get; set; }
}

[Serializable]
public class VipBenefitVo {
    public int id { get; set; }
    public int value { get; set; }
}

[Serializable]
public class TitleCfgVo {
    public int id { get; set; }
    public int life_time { get; set; }
}

[Serializable]
public class MonthCardCfgVo {
    public int life_time { get; set; }
    public List<RewardCfgVo> reward { get; set; }
    public BonusCfgVo bonus { get; set; }
}

[Serializable]
public class InviteCfgVo {
    public int code_length { get; set; }
    public int life_time { get; set; }
    public BonusCfgVo bonus { get; set; }
}

/// <summary>
/// Holds only the invitee's reward list and is reused by both MonthCardCfgVo and InviteCfgVo, so a
/// change here alters both configs.
/// </summary>
[Serializable]
public class BonusCfgVo {
    public InviteeCfgVo invitee { get; set; }
}

[Serializable]
public class InviteeCfgVo {
    public List<RewardCfgVo> reward { get; set; }
}

public class GiftCfgVo {
    public int id { get; set; }
    public int coin { get; set; }
    public int gift_point { get; set; }
    public int level { get; set; }
}

[Serializable]
public class RoomCfgVo {
    public int gift_cd { get; set; }
    public int sticker_cd { get; set; }
    public int wait_timeout { get; set; }
    public int move_timeout { get; set; }
    public int follow_timeout { get; set; }
    public int pass_timeout { get; set; }
    public int timeout_allowance { get; set; }
}

[Serializable]
public class ZoneCfgVo {
    public int id { get; set; }
    /// <summary>
    /// min_coin and max_coin give the coin range tied to this zone; bet is a separate value with no
    /// check against that range here.
    /// </summary>
    public int min_coin { get; set; }
    public int max_coin { get; set; }
    public List<RewardCfgVo> reward { get; set; }
    public List<RewardCfgVo> possible_reward { get; set; }

    public int bet {
        get;
        set;
    }
}

[Serializable]
public class LobbyHostCfgVo {
    public List<string> servers { get; set; }
}

[Serializable]
public class SignInCfgVo {
    public int day { get; set; }
    public List<RewardCfgVo> reward { get; set; }
}

public class ProductCfgTouch {
    public string google_play {
        get;
        set;

    }
}

public class ProductCfgChannel {
    public ProductCfgTouch touch {
        get;
        set;
    }
}

[Serializable]
public class BankruptcyCfgVo {
    public int min_coin { get; set; }
    public int free_aid_count { get; set; }
    public List<RewardCfgVo> free_aid { get; set; }
}

public class StickerCfgVo {

    public int id {
        get;
        set;

    }
    public int max_level {
        get;
        set;
    }
    public int fragment_item_id {
        get;
        set;
    }

    public int fragment_icon {
        get;
        set;
    }
    /// <summary>
    /// Keyed by string, not by level number, so lookups must build the key exactly as it appears in
    /// the data; each entry also carries its own level.
    /// </summary>
    public Dictionary<string, StickerCfgLevelVo> level_list {
        get;
        set;
    }
}

public class StickerCfgLevelVo {
    public int level {
        get;
        set;
    }
    public int fragment {
        get;
        set;
    }
    public int time {
        get;
        set;
    }
}

public class StickerDrawCostCfgVo {
    public int gem {
        get;
        set;
    }
    public int coin {
        get;
        set;
    }

}


[Serializable]
public class ItemCfgVo {
    public int id { get; set; }
    public bool stackable { get; set; }
    public string type { get; set; }
    public int rarity { get; set; }
    public bool can_sell { get; set; }
    public int coin { get; set; }
    public bool batch_use { get; set; }
    public bool can_use { get; set; }
    public ItemBoxData data { get; set; }

    /// <summary>
    /// Reads data.key with no null check, so calling this on an item whose data is null throws a
    /// NullReferenceException.
    /// </summary>
    public int GetBoxKey() {
        return data.key;
    }
}

[Serializable]
public class RewardRankCfgVo {
    /// <summary>
    /// max and min bound one rank band that maps to the reward list beside them.
    /// </summary>
    public int max { get; set; }
    public int min { get; set; }
    public List<RewardCfgVo> reward { get; set; }
}

[Serializable]
public class RankCfgVo {
    public int id { get; set; }
    /// <summary>
    /// This is a field, not a property like the other members, so a loader that fills only
    /// properties leaves it null.
    /// </summary>
    public List<RewardRankCfgVo> reward_rank;
}

[Serializable]
public class EventRewardCfg
{
    public int min { get; set; }
    public int max { get; set; }
    public List<RewardCfgVo> reward { get; set; }
}

[Serializable]
public class EventCfgData
{
    public string type { get; set; }
    public int limit { get; set; }
    public List<EventRewardCfg> special_reward { get; set; }
}

[Serializable]
public class EventCfgVo
{
    public int id { get; set; }
    public string type { get; set; }
    public EventCfgData data { get; set; }
}

[Serializable]
public class MissionCfgVo {
    public int id { get; set; }
    public bool vip_only { get; set; }
    public int activity { get; set; }
    public int value { get; set; }
    public List<RewardCfgVo> reward { get; set; }
}

public class MissionActivityCfgVo {
    public int activity { get; set; }
    public List<RewardCfgVo> reward { get; set; }
}

public class AchievementLevelCfgVo {
    public int level { get; set; }
    public int value { get; set; }
    public List<RewardCfgVo> reward { get; set; }
}

[Serializable]
public class AchievementCfgVo {
    public int id { get; set; }
    public string type { get; set; }

    public int max_level
    {
        get;
        set;
    }

    /// <summary>
    /// Keys take the form "level_N", which GetLevelInfo rebuilds from a level number.
    /// </summary>
    public Dictionary<string, AchievementLevelCfgVo> level_list
    {
        get;
        set;
    }

    /// <summary>
    /// Builds the key from the number, so level 3 becomes "level_3", and returns that entry or null
    /// when the key is absent. A level of 0 or a negative level simply gives a key such as
    /// "level_-1", which is not found unless the data has it. If level_list itself is null,
    /// ContainsKey throws.
    /// </summary>
    public AchievementLevelCfgVo GetLevelInfo(int level) {
        string levelKey = string.Format("level_{0}", level);
        if(level_list.ContainsKey(levelKey))
        {
            return level_list[levelKey];
        }
        return null;
    }
}

public class OnlineRewardCfgVo {
    public int level {
        get;
        set;
    }
    public int time {
        get;
        set;
    }
    public List<RewardCfgVo> reward {
        get;
        set;
    }
}

#region 公共部分
[Serializable]
public class AssetBaseCfgVo
{
    /// <summary>
    /// version and url describe the asset set as a whole, while list gives each asset's own name,
    /// url and md5.
    /// </summary>
    public string version { get; set; }

    public string url { get; set; }

    public List<AssetCfgVo> list { get; set; }
}

[Serializable]
public class AssetCfgVo
{
    public string name { get; set; }

    public string url { get; set; }

    /// <summary>
    /// MD5 digest text listed with the asset's name and url.
    /// </summary>
    public string md5 { get; set; }
}

[Serializable]
public class RewardCfgVo
{
    /// <summary>
    /// A single reward entry: a type string, a numeric type_id and a quantity. Every reward list in
    /// these configs is a list of this class.
    /// </summary>
    public string type { get; set; }

    public int type_id { get; set; }

    public int quantity { get; set; }
}
#endregion
