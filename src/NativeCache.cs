/*
 * The local display data of the game: the JSON tables under Resources/Configs, which
 * ConfigManager.LoadNativeCfg reads once during loading through the Load* methods. The getters
 * answer in the language SettingUtil holds; an id that is not in its table gives an empty string
 * unless a getter says otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeCache : Singleton<NativeCache>
{
    private Dictionary<string, ColorNativeCfg> m_colors = new Dictionary<string, ColorNativeCfg>();
    private Dictionary<string, ActivityNativeCfg> m_activities = new Dictionary<string, ActivityNativeCfg>();
    private Dictionary<string, MsgErrorCodeNativeCfg> m_errors = new Dictionary<string, MsgErrorCodeNativeCfg>();
    private Dictionary<string, I18nNativeCfg> m_texts = new Dictionary<string, I18nNativeCfg>();
    private Dictionary<string, TitleResVo> m_titles = new Dictionary<string, TitleResVo>();
    private List<CountryResVo> m_countries = new List<CountryResVo>();
    private Dictionary<string, ItemNativeCfg> m_items = new Dictionary<string, ItemNativeCfg>();
    private Dictionary<string, StickerNativeCfg> m_stickers = new Dictionary<string, StickerNativeCfg>();
    private Dictionary<string, VipNativeCfg> m_vipBenefits = new Dictionary<string, VipNativeCfg>();
    private List<VipHelpNativeCfg> m_vipHelp = new List<VipHelpNativeCfg>();
    private Dictionary<string, AchievementNativeCfg> m_achievements = new Dictionary<string, AchievementNativeCfg>();
    private Dictionary<string, GuildContributeNativeCfg> m_guildContributes = new Dictionary<string, GuildContributeNativeCfg>();
    private Dictionary<string, MissionLocalVo> m_missions = new Dictionary<string, MissionLocalVo>();
    private Dictionary<string, MissionActivityBoxLocalVo> m_activityBoxes = new Dictionary<string, MissionActivityBoxLocalVo>();
    private Dictionary<string, SoundNativeCfg> m_sounds = new Dictionary<string, SoundNativeCfg>();
    private Dictionary<string, GiftNativeCfg> m_gifts = new Dictionary<string, GiftNativeCfg>();

    #region Load

    public void LoaColorNativeCfg()
    {
        m_colors.Clear();
        foreach (ColorNativeCfg row in MgrHelper.CfgMgr.LoadData<ColorNativeCfg>("color"))
        {
            m_colors[row.id] = row;
        }
    }

    public void LoadActivityNativeCfg()
    {
        m_activities.Clear();
        foreach (ActivityNativeCfg row in MgrHelper.CfgMgr.LoadData<ActivityNativeCfg>("activity"))
        {
            m_activities[row.id] = row;
        }
    }

    public void LoadMsgErrorCodeData()
    {
        m_errors.Clear();
        foreach (MsgErrorCodeNativeCfg row in MgrHelper.CfgMgr.LoadData<MsgErrorCodeNativeCfg>("msg_error_code"))
        {
            m_errors[row.code] = row;
        }
    }

    public void LoadI18nData()
    {
        m_texts.Clear();
        foreach (I18nNativeCfg row in MgrHelper.CfgMgr.LoadData<I18nNativeCfg>("i18n"))
        {
            m_texts[row.key] = row;
        }
    }

    public void LoadTitleResData()
    {
        m_titles.Clear();
        foreach (TitleResVo row in MgrHelper.CfgMgr.LoadData<TitleResVo>("title"))
        {
            m_titles[row.id] = row;
        }
    }

    public void LoadCountryResData()
    {
        m_countries = MgrHelper.CfgMgr.LoadData<CountryResVo>("country");
    }

    public void LoadItemNativeCfg()
    {
        m_items.Clear();
        foreach (ItemNativeCfg row in MgrHelper.CfgMgr.LoadData<ItemNativeCfg>("item"))
        {
            m_items[row.id] = row;
        }
    }

    public void LoadStickerNativeCfg()
    {
        m_stickers.Clear();
        foreach (StickerNativeCfg row in MgrHelper.CfgMgr.LoadData<StickerNativeCfg>("sticker"))
        {
            m_stickers[row.id] = row;
        }
    }

    /// <summary>
    /// The benefit texts (Configs/vip) and the help table by VIP level (Configs/vip_help).
    /// </summary>
    public void LoadVipNativeCfg()
    {
        m_vipBenefits.Clear();
        foreach (VipNativeCfg row in MgrHelper.CfgMgr.LoadData<VipNativeCfg>("vip"))
        {
            m_vipBenefits[row.id] = row;
        }
        m_vipHelp = MgrHelper.CfgMgr.LoadData<VipHelpNativeCfg>("vip_help");
    }

    public void LoadAchievementNativeCfg()
    {
        m_achievements.Clear();
        foreach (AchievementNativeCfg row in MgrHelper.CfgMgr.LoadData<AchievementNativeCfg>("achievement"))
        {
            m_achievements[row.id] = row;
        }
    }

    public void LoadGuildContributeNativeCfg()
    {
        m_guildContributes.Clear();
        foreach (GuildContributeNativeCfg row in MgrHelper.CfgMgr.LoadData<GuildContributeNativeCfg>("guild_contribute"))
        {
            m_guildContributes[row.id] = row;
        }
    }

    /// <summary>
    /// The missions (Configs/mission) and the activity boxes (Configs/mission_activity_box).
    /// </summary>
    public void LoadMissionNativeCfg()
    {
        m_missions.Clear();
        foreach (MissionLocalVo row in MgrHelper.CfgMgr.LoadData<MissionLocalVo>("mission"))
        {
            m_missions[row.id] = row;
        }
        m_activityBoxes.Clear();
        foreach (MissionActivityBoxLocalVo row in MgrHelper.CfgMgr.LoadData<MissionActivityBoxLocalVo>("mission_activity_box"))
        {
            m_activityBoxes[row.activity] = row;
        }
    }

    public void LoadSoundCfg()
    {
        m_sounds.Clear();
        foreach (SoundNativeCfg row in MgrHelper.CfgMgr.LoadData<SoundNativeCfg>("sound"))
        {
            m_sounds[row.id] = row;
        }
    }

    public void LoadGiftNativeCfg()
    {
        m_gifts.Clear();
        foreach (GiftNativeCfg row in MgrHelper.CfgMgr.LoadData<GiftNativeCfg>("gift"))
        {
            m_gifts[row.id] = row;
        }
    }

    #endregion

    #region Texts, errors, colours, sounds

    /// <summary>
    /// The text of an i18n key; a key with no text gives the key itself.
    /// </summary>
    public string GetI18nText(string key)
    {
        I18nNativeCfg row;
        if (!m_texts.TryGetValue(key, out row))
        {
            return key;
        }
        return Lang(row.cn, row.tw, row.en);
    }

    /// <summary>
    /// The text of a server error code; a code with no text gives the code itself.
    /// </summary>
    public string GetMsgErrorText(string code)
    {
        MsgErrorCodeNativeCfg row;
        if (!m_errors.TryGetValue(code, out row))
        {
            return code;
        }
        return Lang(row.cn, row.tw, row.en);
    }

    /// <summary>
    /// The colour of a name of Configs/color (the enColor and enQuality member names, and the guild
    /// roles); white when the name is not there.
    /// </summary>
    public Color GetColor(string id)
    {
        ColorNativeCfg row;
        if (!m_colors.TryGetValue(id, out row))
        {
            return Color.white;
        }
        int rgb = Convert.ToInt32(row.hex.TrimStart('#'), 16);
        return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, 1f);
    }

    /// <summary>
    /// The clip name of a sound id, for SoundManager to load under Sounds/.
    /// </summary>
    public string LoadSoundCfgByID(string id)
    {
        SoundNativeCfg row;
        if (!m_sounds.TryGetValue(id, out row))
        {
            return string.Empty;
        }
        return row.name;
    }

    #endregion

    #region Titles and countries

    public string GetImgName(int title)
    {
        TitleResVo row;
        if (!m_titles.TryGetValue(title.ToString(), out row))
        {
            return string.Empty;
        }
        return row.img_name;
    }

    public string GetTitleName(int title)
    {
        TitleResVo row;
        if (!m_titles.TryGetValue(title.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    /// <summary>
    /// Format of the days a title has left, {0} being the days.
    /// </summary>
    public string GetTitleTimeText(int title)
    {
        TitleResVo row;
        if (!m_titles.TryGetValue(title.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.time_cn, row.time_tw, row.time_en);
    }

    public string GetTitleDescText(int title)
    {
        TitleResVo row;
        if (!m_titles.TryGetValue(title.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.desc_cn, row.desc_tw, row.desc_en);
    }

    /// <summary>
    /// Every country, in the order of Configs/country.
    /// </summary>
    public List<CountryResVo> GetCountryNativeCfg()
    {
        return m_countries;
    }

    public string GetCountryName(string code)
    {
        CountryResVo row = m_countries.Find(vo => vo.code == code);
        if (row == null)
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    public string GetCountryImage(string code)
    {
        CountryResVo row = m_countries.Find(vo => vo.code == code);
        if (row == null)
        {
            return string.Empty;
        }
        return row.img_name;
    }

    #endregion

    #region Items and gifts

    /// <summary>
    /// id is an item type id, or "currency_{id}" / "guild_{id}" (see ItemUtil).
    /// </summary>
    public string GetItemName(string id)
    {
        ItemNativeCfg row;
        if (!m_items.TryGetValue(id, out row))
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    public string GetItemDesc(string id)
    {
        ItemNativeCfg row;
        if (!m_items.TryGetValue(id, out row))
        {
            return string.Empty;
        }
        return Lang(row.desc_cn, row.desc_tw, row.desc_en);
    }

    public string GetItemIcon(string id)
    {
        ItemNativeCfg row;
        if (!m_items.TryGetValue(id, out row))
        {
            return string.Empty;
        }
        return row.icon;
    }

    /// <summary>
    /// The effect prefab shown when a box is opened.
    /// </summary>
    public string GetItemEffect(string id)
    {
        ItemNativeCfg row;
        if (!m_items.TryGetValue(id, out row))
        {
            return string.Empty;
        }
        return row.effect;
    }

    public string GetGiftName(int id)
    {
        GiftNativeCfg row;
        if (!m_gifts.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    public string GetGiftIcon(int id)
    {
        GiftNativeCfg row;
        if (!m_gifts.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return row.icon;
    }

    public string GetGiftAnimation(int id)
    {
        GiftNativeCfg row;
        if (!m_gifts.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return row.animation;
    }

    #endregion

    #region Stickers

    public string GetStickerIcon(int id)
    {
        StickerNativeCfg row;
        if (!m_stickers.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return row.icon;
    }

    public string GetFragmentIcon(int id)
    {
        StickerNativeCfg row;
        if (!m_stickers.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return row.fragment_icon;
    }

    public string GetStickerSmilieIcon(int id)
    {
        StickerNativeCfg row;
        if (!m_stickers.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return row.smilie_icon;
    }

    public string GetStickerName(int id)
    {
        StickerNativeCfg row;
        if (!m_stickers.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    public string GetStickerDesc(int id)
    {
        StickerNativeCfg row;
        if (!m_stickers.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.desc_cn, row.desc_tw, row.desc_en);
    }

    /// <summary>
    /// The table face of a sticker; type runs from 1 to 4.
    /// </summary>
    public string GetStickerGameIcon(int id, int type)
    {
        StickerNativeCfg row;
        if (!m_stickers.TryGetValue(id.ToString(), out row) || type < 1 || type > row.game_icon.Count)
        {
            return string.Empty;
        }
        return row.game_icon[type - 1];
    }

    #endregion

    #region VIP

    public string GetVipName(enVipBenefit benefit)
    {
        VipNativeCfg row;
        if (!m_vipBenefits.TryGetValue(((int)benefit).ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    public string GetVipIcon(enVipBenefit benefit)
    {
        VipNativeCfg row;
        if (!m_vipBenefits.TryGetValue(((int)benefit).ToString(), out row))
        {
            return string.Empty;
        }
        return row.icon;
    }

    /// <summary>
    /// Format of a benefit's description, {0} being the benefit value.
    /// </summary>
    public string GetVipDesc(enVipBenefit benefit)
    {
        VipNativeCfg row;
        if (!m_vipBenefits.TryGetValue(((int)benefit).ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.desc_cn, row.desc_tw, row.desc_en);
    }

    /// <summary>
    /// The gift text of a VIP level.
    /// </summary>
    public string GetVipGiftDesc(int level)
    {
        VipHelpNativeCfg row = m_vipHelp.Find(vo => vo.vip_level == level);
        if (row == null)
        {
            return string.Empty;
        }
        return Lang(row.gift_cn, row.gift_tw, row.gift_en);
    }

    /// <summary>
    /// The help table, keyed by VIP level.
    /// </summary>
    public Dictionary<int, VipHelpCfgVo> GetVipHelp()
    {
        Dictionary<int, VipHelpCfgVo> help = new Dictionary<int, VipHelpCfgVo>();
        foreach (VipHelpNativeCfg row in m_vipHelp)
        {
            VipHelpCfgVo vo = new VipHelpCfgVo();
            vo.vip_level = row.vip_level;
            vo.gem = row.gem;
            vo.gift_reward = Lang(row.gift_cn, row.gift_tw, row.gift_en);
            vo.gift_desc_color = row.gift_desc_color;
            vo.benefit = Lang(row.benefit_cn, row.benefit_tw, row.benefit_en);
            help[row.vip_level] = vo;
        }
        return help;
    }

    #endregion

    #region Tasks, achievements, guild, activities

    public string GetTaskName(int id)
    {
        MissionLocalVo row;
        if (!m_missions.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    /// <summary>
    /// The closed image of the box opened at this activity value.
    /// </summary>
    public string GetTaskActivityBoxIcon(int activity)
    {
        MissionActivityBoxLocalVo row;
        if (!m_activityBoxes.TryGetValue(activity.ToString(), out row))
        {
            return string.Empty;
        }
        return row.icon_un;
    }

    public string GetAchievementName(int id)
    {
        AchievementNativeCfg row;
        if (!m_achievements.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    /// <summary>
    /// Format of an achievement's goal, {0} being the value to reach.
    /// </summary>
    public string GetAchievementContent(int id)
    {
        AchievementNativeCfg row;
        if (!m_achievements.TryGetValue(id.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.desc_cn, row.desc_tw, row.desc_en);
    }

    public string GetGuildContributeIcon(int package)
    {
        GuildContributeNativeCfg row;
        if (!m_guildContributes.TryGetValue(package.ToString(), out row))
        {
            return string.Empty;
        }
        return row.icon;
    }

    public string GetGuildContributeName(int package)
    {
        GuildContributeNativeCfg row;
        if (!m_guildContributes.TryGetValue(package.ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    /// <summary>
    /// The bar image of an activity.
    /// </summary>
    public string GetActivityIcon(enActivity type)
    {
        ActivityNativeCfg row;
        if (!m_activities.TryGetValue(((int)type).ToString(), out row))
        {
            return string.Empty;
        }
        return row.icon;
    }

    public string GetActivityIconMini(enActivity type)
    {
        ActivityNativeCfg row;
        if (!m_activities.TryGetValue(((int)type).ToString(), out row))
        {
            return string.Empty;
        }
        return row.icon_mini;
    }

    public string GetActivityRewardIcon(enActivity type)
    {
        ActivityNativeCfg row;
        if (!m_activities.TryGetValue(((int)type).ToString(), out row))
        {
            return string.Empty;
        }
        return row.reward_icon;
    }

    public string GetActivityName(enActivity type)
    {
        ActivityNativeCfg row;
        if (!m_activities.TryGetValue(((int)type).ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.name_cn, row.name_tw, row.name_en);
    }

    /// <summary>
    /// Format of an activity's description (see ActivityUtil.GetTextContent for its arguments).
    /// </summary>
    public string GetActivityDesc(enActivity type)
    {
        ActivityNativeCfg row;
        if (!m_activities.TryGetValue(((int)type).ToString(), out row))
        {
            return string.Empty;
        }
        return Lang(row.desc_cn, row.desc_tw, row.desc_en);
    }

    #endregion

    /// <summary>
    /// Picks the text of the current language; Traditional is the default.
    /// </summary>
    private string Lang(string cn, string tw, string en)
    {
        switch (SettingUtil.GetLangulage())
        {
            case enLangulage.Simplified:
                return cn;
            case enLangulage.English:
                return en;
            default:
                return tw;
        }
    }
}
