using System.IO;
using System.Linq;
using StubPlayer;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

// User info (the hall's head), rename, avatar, title, country, and the settings screen.
public class ProfileTests
{
    private const string Info = "UIRoot/PopupRoot/UIUserInfo";
    private const string Modify = "UIRoot/PopupRoot/UIModifyUserInfo";
    private const string Setting = "UIRoot/PopupRoot/UISetting";

    private static void OpenInfo()
    {
        TestGame.Hall();
        Assert.True(Driver.Click("UIRoot/FixedRoot/UIMain/img_head_bg"));
        TestGame.Until(() => TestGame.Text(Info + "/txt_name") == State.Player.name);
    }

    private static void OpenModify()
    {
        OpenInfo();
        Assert.True(Driver.Click(Info + "/btn_modfiy_info"));
        TestGame.Until(() => Driver.Find(Modify + "/if_name") != null);
    }

    private static string Sprite(string path)
    {
        GameObject go = Driver.Find(path);
        Image image = go == null ? null : go.GetComponent<Image>();
        return image == null || image.sprite == null ? null : image.sprite.name;
    }

    [Fact]
    public void UserInfoShowsTheProfileAndSwitchesTheHighLevelAi()
    {
        TestGame.Hall();
        UserProxy user = AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy;
        object old = user.UserInfo;
        user.SendUserGet(); // the stats another area's games changed
        TestGame.Until(() => user.UserInfo != old);
        OpenInfo();
        var cfg = AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy;
        GuildRow guild = State.Guilds.Find(g => g.gid == State.Membership.gid);
        Assert.Equal(State.Player.level.ToString(), TestGame.Text(Info + "/txt_levele"));
        Assert.Equal(State.Player.exp + "/" + cfg.GetLeveMaxExp(State.Player.level), TestGame.Text(Info + "/txt_exp"));
        Assert.Equal(State.Player.gameStat.winCount.ToString(), TestGame.Text(Info + "/txt_win"));
        Assert.Equal(State.Player.gameStat.loseCount.ToString(), TestGame.Text(Info + "/txt_lose"));
        Assert.Equal(guild != null ? guild.name : StringUtil.GetI18nText("txt_guild_name_null"), TestGame.Text(Info + "/txt_guild_name"));

        Assert.True(State.Player.buff.highLevelAiAuto > 0);
        bool before = State.Player.useHighLevelAiAuto;
        Assert.True(Driver.Click(AiBuffPath()));
        TestGame.Until(() => State.Player.useHighLevelAiAuto != before && TestGame.Text(Tip) == (before ? "已取消高階代打" : "已激活高階代打"));
        Engine.Step();
        Assert.True(Driver.Click(AiBuffPath()));
        TestGame.Until(() => State.Player.useHighLevelAiAuto == before);
        Close(Info);
    }

    // The buff row of the high-level AI (the rows are rebuilt on every refresh).
    private static string AiBuffPath()
    {
        Transform content = Driver.Find(Info + "/buff_content").transform;
        int index = 0;
        for (int i = 0; i < content.childCount; i++)
        {
            GameObject row = content.GetChild(i).gameObject;
            if (!row.activeInHierarchy) continue;
            if (GoHelper.Get<Text>(row.transform, "txt_name").text == "高階代打") return Info + "/buff_content/item_buff#" + index;
            index++;
        }
        return null;
    }

    [Fact]
    public void RenameWithoutACardIsRefused()
    {
        TestGame.Hall();
        int cards = State.ShopItemCount(1);
        Hold(1, 0);
        OpenModify();
        Assert.True(Driver.Type(Modify + "/if_name", "NoCard"));
        Assert.False(Driver.Click(Modify + "/btn_change_name"));
        Assert.NotEqual("NoCard", State.Player.name);
        Close(Modify);
        Close(Info);
        Hold(1, cards);
    }

    [Fact]
    public void ChangeAvatarShowsInTheHall()
    {
        OpenModify();
        int index = State.Player.avatar % (AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy).Cfg.User.avatar_list.Count;
        int avatar = index + 1;
        Assert.True(Driver.Click(Modify + "/btn_change_avatar"));
        TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIChangeAvatar/item_avatar#" + index) != null);
        Assert.True(Driver.Click("UIRoot/PopupRoot/UIChangeAvatar/item_avatar#" + index));
        TestGame.Until(() => State.Player.avatar == avatar && Sprite("UIRoot/FixedRoot/UIMain/img_head") == "avatar_" + avatar);
        Assert.Equal("avatar_" + avatar, Sprite(Modify + "/img_head"));
        Close(Modify);
        Close(Info);
    }

    [Fact]
    public void ChangeTitleShowsInTheHall()
    {
        OpenInfo();
        int index = State.Player.availableTitle.FindIndex(t => t.title != State.Player.title);
        int title = State.Player.availableTitle[index].title;
        Assert.True(Driver.Click(Info + "/btn_change_title"));
        string row = "UIRoot/PopupRoot/UIModifyTitle/title_content/item_title#" + index + "/btn_equ";
        TestGame.Until(() => Driver.Find(row) != null);
        Assert.True(Driver.Click(row));
        string image = Singleton<NativeCache>.Instance.GetImgName(title);
        TestGame.Until(() => State.Player.title == title && Sprite("UIRoot/FixedRoot/UIMain/img_title_value") == image);
        Assert.Equal(image, Sprite(Info + "/img_title_value"));
        Close(Info);
    }

    [Fact]
    public void ChangeCountryShowsOnTheProfile()
    {
        OpenModify();
        var countries = Singleton<NativeCache>.Instance.GetCountryNativeCfg();
        int index = countries.FindIndex(c => c.code != State.Player.country);
        CountryResVo country = countries[index];
        Assert.True(Driver.Click(Modify + "/btn_changge_flag"));
        TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIModifyCountry/content/item#" + index) != null);
        Assert.True(Driver.Click("UIRoot/PopupRoot/UIModifyCountry/content/item#" + index));
        TestGame.Until(() => State.Player.country == country.code && Sprite(Modify + "/img_nat") == country.img_name);
        Assert.Equal(Singleton<NativeCache>.Instance.GetCountryName(country.code), TestGame.Text(Modify + "/text_natname"));
        Close(Modify);
        Close(Info);
        OpenInfo();
        Assert.Equal(country.img_name, Sprite(Info + "/img_flag"));
        Close(Info);
    }

    // The settings screen from the hall's more button (at the table the redeem and bind buttons are disabled).
    private static void OpenSetting()
    {
        TestGame.Hall();
        Assert.True(Driver.Click("UIRoot/FixedRoot/UIMain/btn_more/btn_func"));
        TestGame.Until(() => Driver.Find(Setting + "/sli_music") != null);
    }

    [Fact]
    public void RedeemACodeAddsItsReward()
    {
        OpenSetting();
        ServerState s = State;
        string code = s.Codes.Keys.First(c => !s.RedeemedCodes.Contains(c));
        Reward reward = s.Codes[code][0];
        int coin = State.Player.coin, gem = State.Player.gem;
        Assert.True(Driver.Type(Setting + "/input_code", code));
        Assert.True(Driver.Click(Setting + "/btn_redeem"));
        TestGame.Until(() => State.Player.coin + State.Player.gem == coin + gem + reward.quantity
            && TestGame.Text("UIRoot/FixedRoot/UIMain/txt_top_coin") == State.Player.coin.ToString()
            && TestGame.Text("UIRoot/FixedRoot/UIMain/txt_top_gem") == State.Player.gem.ToString());
        TestGame.Until(() => TestGame.Text(Tip) == string.Format(StringUtil.GetI18nText("txt_reward_obtain_tips"), ItemUtil.GetRewardTips(new System.Collections.Generic.List<RewardVo>
        {
            new RewardVo { type = reward.type, typeId = reward.typeId, quantity = reward.quantity },
        })));
        Close(Setting);
    }

    [Fact]
    public void AWrongCodeShowsTheError()
    {
        OpenSetting();
        int coin = State.Player.coin;
        Assert.True(Driver.Type(Setting + "/input_code", "NOSUCHCODE"));
        Assert.True(Driver.Click(Setting + "/btn_redeem"));
        TestGame.Until(() => TestGame.Text(Tip) == ErrorUtil.GetError("INVALID_CODE"));
        Assert.NotEqual("INVALID_CODE", ErrorUtil.GetError("INVALID_CODE"));
        Assert.Equal(coin, State.Player.coin);
        Close(Setting);
    }

    [Fact]
    public void MusicAndSoundSwitchesApplyAtOnceAndAreKept()
    {
        OpenSetting();
        AudioSource music = MgrHelper.SoundMgr.GetComponent<AudioSource>();
        Assert.True(Driver.Slide(Setting + "/sli_music", 0));
        Assert.True(Driver.Slide(Setting + "/sli_effect", 0));
        Assert.Null(music.clip);
        ReloadPrefs();
        Assert.False(MgrHelper.SoundMgr.CanPlayBackSound());
        Assert.False(SettingUtil.GetSound());

        Close(Setting);
        OpenSetting();
        Assert.Contains("[slider 0]", Driver.Tree(Setting + "/sli_music"));
        Assert.True(Driver.Slide(Setting + "/sli_music", 1));
        Assert.True(Driver.Slide(Setting + "/sli_effect", 1));
        Assert.NotNull(music.clip);
        ReloadPrefs();
        Assert.True(MgrHelper.SoundMgr.CanPlayBackSound());
        Assert.True(SettingUtil.GetSound());

        Assert.True(Driver.Click(Setting + "/btn_description"));
        TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIDescription") != null);
        Close("UIRoot/PopupRoot/UIDescription");
        Close(Setting);
    }

    // Drops the prefs held in memory so the next read comes from the data folder, as after a restart.
    private static void ReloadPrefs()
    {
        string data = Application.DataFolder;
        Application.DataFolder = Path.Combine(data, "elsewhere");
        PlayerPrefs.GetInt("none", 0);
        Application.DataFolder = data;
    }
}
