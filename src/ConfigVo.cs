/*
 * The game configuration that the Hall server sends in answer to configGet (result.config); the
 * client keeps it in ConfigProxy.Cfg. Each member is one section of the configuration.
 */
using System;

[Serializable]
public class ConfigVo
{
    public UserBaseCfgVo User { get; set; }
    public GameCfgVo Game { get; set; }
    public ItemBaseCfgVo Item { get; set; }
    public ProductBaseCfgVo Product { get; set; }
    public StoreBaseCfgVo Store { get; set; }
    public SignInBaseCfgVo Sign_in { get; set; }
    public MailBaseCfgVo Mail { get; set; }
    public FriendBaseCfgVo friend { get; set; }
    public StickerBaseCfgVo Sticker { get; set; }
    public OnlineRewardBaseCfgVo online_reward { get; set; }
    public EventBaseCfgVo Event { get; set; }
    public GuildBaseCfgVo Guild { get; set; }
    public MissionBaseCfgVo Mission { get; set; }
    public AchievementBaseCfgVo Achievement { get; set; }
    public RankBaseCfgVo Rank { get; set; }
    public GiftBaseCfgVo Gift { get; set; }
}
