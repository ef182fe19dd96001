/*
 * Defines the data exchanged for item actions: the request and response shapes for listing, using,
 * selling and renaming items, and the status results for each tool. It also holds the raw
 * owned-item record, its view-side counterpart, and ItemGeneralVo, which describes any reward for
 * display and resolves its icon sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region Box

[Serializable]
public class ItemBoxData
{
    public int key { get; set; }
}

#endregion Box

[Serializable]
public class BagItemVo
{
    public string typeId { get; set; }

    public string quantity { get; set; }

    public string createDateline { get; set; }

    public string useDateline { get; set; }

    public string endDateline { get; set; }

    /// <summary>
    /// The quantity arrives as a string and int.Parse converts it, so "12" gives 12. Null throws
    /// ArgumentNullException and non-numeric text throws FormatException.
    /// </summary>
    public int GetNum()
    {
        return int.Parse(quantity);
    }
}

/// <summary>
/// View-side form of an owned item, with the count already an int; addBagItem hands it to the row
/// view.
/// </summary>
public class BagItemData
{
    public int GetCount()
    {
        return num;
    }

    public string typeId { get; set; }

    public int num { get; set; }

    public enQuality rarity { get; set; }

    public string createDateline { get; set; }

    public string useDateline { get; set; }

    public string endDateline { get; set; }
}

[Serializable]
public class ItemListReq
{
}

[Serializable]
public class ItemListRes
{
    public List<BagItemVo> result { get; set; }
}

[Serializable]
public class ItemUseReq
{
    public string id { get; set; }

    public int quantity { get; set; }

    /// <summary>
    /// data is an untyped object, so one request shape can carry a different extra payload for each
    /// kind of item.
    /// </summary>
    public System.Object data { get; set; }
}

[Serializable]
public class ItemRewardRes
{
    public ItemRewardRes()
    {
        // The list is created up front, so a new response starts with an empty reward list instead
        // of null.
        reward = new List<RewardVo>();
    }
    public List<RewardVo> reward { get; set; }
}

[Serializable]
public class ItemUseRes
{
    public ItemUseRes()
    {
        // Likewise, the nested result starts non-null, so result.reward can be read on a new
        // instance.
        result = new ItemRewardRes();
    }
    public ItemRewardRes result { get; set; }
}

public class ItemMonthCardsRes
{
    public bool result { get; set; }
}

[Serializable]
public class ItemDoubleExpVo
{
    public int doubleExp { get; set; }
}

[Serializable]
public class ItemDoubleExpRes
{
    public ItemDoubleExpVo result { get; set; }
}

[Serializable]
public class ItemHighLevelAIAutoVo
{
    public int highLevelAiAuto { get; set; }
}

[Serializable]
public class ItemHighLevelAIAutoRes
{
    public ItemHighLevelAIAutoVo result { get; set; }
}

[Serializable]
public class ItemPlayTipsToolVo
{
    public int highLevelAiTips { get; set; }
}

[Serializable]
public class ItemPlayTipsToolRes
{
    public ItemPlayTipsToolVo result { get; set; }
}

[Serializable]
public class ItemRecodeCardVo
{
    public int countCard { get; set; }
}

[Serializable]
public class ItemRecodeCardRes
{
    public ItemRecodeCardVo result { get; set; }
}

[Serializable]
public class ItemHistoryRecordVo
{
    public int historyRecord { get; set; }
}

[Serializable]
public class ItemHistoryRecordRes
{
    public ItemHistoryRecordVo result { get; set; }
}

[Serializable]
public class ItemEraseToolVo
{
    public int disconnectCount { get; set; }
}

[Serializable]
public class ItemEraseToolRes
{
    public ItemEraseToolVo result { get; set; }
}

/// <summary>
/// Display data for any reward. BagView and ItemMiniItemView read Name, Desc, Rarity and the icon
/// sprite from it. Both icon names start empty until the setters are called.
/// </summary>
public class ItemGeneralVo
{
    private string m_Icon = string.Empty;
    private string m_MiniIcon = string.Empty;

    public string RewardType { get; set; }

    public string Id { get; set; }

    public string Name { get; set; }

    public string Desc { get; set; }

    public void SetIcon(string icon)
    {
        m_Icon = icon;
    }

    public void SetMiniIcon(string icon)
    {
        m_MiniIcon = icon;
    }

    public enQuality Rarity { get; set; }

    /// <summary>
    /// Title rewards take their sprite from the title artwork path and everything else from the
    /// item icon path; the mini icon always uses the item path.
    /// </summary>
    public Sprite GetIconSprite()
    {

        if (RewardType == ItemConst.RewardType_Title)
        {
            return PathUtil.GetTitle(m_Icon);
        }


        return PathUtil.GetItemIcon(m_Icon);
    }

    public Sprite GetMiniIconSprite()
    {
        return PathUtil.GetItemIcon(m_MiniIcon);
    }
}

[Serializable]
public class ItemSellReq
{
    public string id { get; set; }

    public int quantity { get; set; }
}

[Serializable]
public class ItemSellResult
{
    public List<RewardVo> reward { get; set; }
}

[Serializable]
public class ItemSellRes
{
    public List<RewardVo> result { get; set; }
}

[Serializable]
public class RenameReq
{
    public string name { get; set; }
}

[Serializable]
public class RenameRes
{
    public bool result { get; set; }
}

/// <summary>
/// Unlike the other requests, the item id here is an int, and the new name travels inside data as a
/// RenameReq.
/// </summary>
[Serializable]
public class BagItemRenameReq
{
    public int id { get; set; }
    public RenameReq data { get; set; }
}
