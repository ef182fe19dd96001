using System.IO;
using System.Linq;
using StubPlayer;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// User info (the hall's head), rename, avatar, title, country, and the settings screen.
public class ProfileTests
{
    private const string Info = "UIRoot/PopupRoot/UIUserInfo";
    private const string Modify = "UIRoot/PopupRoot/UIModifyUserInfo";
    private const string Setting = "UIRoot/PopupRoot/UISetting";
    private const string Tip = "UIRoot/PopMsgRoot/UIPopNotice/txt_tips";

    private static StubServer.Player P
    {
        get { return TestGame.Server.State.Player; }
    }

    private static void OpenInfo()
    {
        TestGame.Hall();
        Assert.True(Driver.Click("UIRoot/FixedRoot/UIMain/img_head_bg"));
        TestGame.Until(() => TestGame.Text(Info + "/txt_name") == P.name);
    }

    private static void OpenModify()
    {
        OpenInfo();
        Assert.True(Driver.Click(Info + "/btn_modfiy_info"));
        TestGame.Until(() => Driver.Find(Modify + "/if_name") != null);
    }

    // After the popup animation (a close click while it plays is ignored).
    private static void Close(string view)
    {
        Driver.Wait(0.3f);
        Assert.True(Driver.Click(view + "/btn_close"));
        TestGame.Until(() => Driver.Find(view) == null);
    }

    private static string Sprite(string path)
    {
        GameObject go = Driver.Find(path);
        Image image = go == null ? null : go.GetComponent<Image>();
        return image == null || image.sprite == null ? null : image.sprite.name;
    }

    // Sets the server's rename cards and brings the bag to the client the way the hall refreshes it;
    // returns the count before.
    private static int SetRenameCards(int quantity)
    {
        TestGame.Hall();
        var bag = TestGame.Server.State.Items;
        int before = bag.Where(i => i.typeId == 1).Sum(i => i.quantity);
        bag.RemoveAll(i => i.typeId == 1);
        bag.Add(new ItemRow { typeId = 1, quantity = quantity, createDateline = ServerState.Now() });
        (AppFacade.Instance.RetrieveProxy(UserProxy.NAME) as UserProxy).SendMeImportantInfo();
        var items = AppFacade.Instance.RetrieveProxy(ItemProxy.NAME) as ItemProxy;
        TestGame.Until(() => items.hasRenameCard() == quantity > 0);
        return before;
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
        GuildRow guild = TestGame.Server.State.Guilds.Find(g => g.gid == TestGame.Server.State.Membership.gid);
        Assert.Equal(P.level.ToString(), TestGame.Text(Info + "/txt_levele"));
        Assert.Equal(P.exp + "/" + cfg.GetLeveMaxExp(P.level), TestGame.Text(Info + "/txt_exp"));
        Assert.Equal(P.gameStat.winCount.ToString(), TestGame.Text(Info + "/txt_win"));
        Assert.Equal(P.gameStat.loseCount.ToString(), TestGame.Text(Info + "/txt_lose"));
        Assert.Equal(guild != null ? guild.name : StringUtil.GetI18nText("txt_guild_name_null"), TestGame.Text(Info + "/txt_guild_name"));

        Assert.True(P.buff.highLevelAiAuto > 0);
        bool before = P.useHighLevelAiAuto;
        Assert.True(Driver.Click(AiBuffPath()));
        TestGame.Until(() => P.useHighLevelAiAuto != before && TestGame.Text(Tip) == (before ? "已取消高階代打" : "已激活高階代打"));
        Engine.Step();
        Assert.True(Driver.Click(AiBuffPath()));
        TestGame.Until(() => P.useHighLevelAiAuto == before);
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
    public void RenameWithACardChangesTheHallName()
    {
        int cards = SetRenameCards(1);
        OpenModify();
        string name = P.name + "R";
        Assert.True(Driver.Type(Modify + "/if_name", name));
        Assert.True(Driver.Click(Modify + "/btn_change_name"));
        TestGame.Until(() => P.name == name && TestGame.Text("UIRoot/FixedRoot/UIMain/text_name") == name);
        Assert.Equal(0, TestGame.Server.State.Items.Where(i => i.typeId == 1).Sum(i => i.quantity));
        Close(Modify);
        Close(Info);
        SetRenameCards(cards);
    }

    [Fact]
    public void RenameWithoutACardIsRefused()
    {
        int cards = SetRenameCards(0);
        OpenModify();
        Assert.True(Driver.Type(Modify + "/if_name", "NoCard"));
        Assert.False(Driver.Click(Modify + "/btn_change_name"));
        Assert.NotEqual("NoCard", P.name);
        Close(Modify);
        Close(Info);
        SetRenameCards(cards);
    }

    [Fact]
    public void ChangeAvatarShowsInTheHall()
    {
        OpenModify();
        int index = P.avatar % (AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy).Cfg.User.avatar_list.Count;
        int avatar = index + 1;
        Assert.True(Driver.Click(Modify + "/btn_change_avatar"));
        TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIChangeAvatar/item_avatar#" + index) != null);
        Assert.True(Driver.Click("UIRoot/PopupRoot/UIChangeAvatar/item_avatar#" + index));
        TestGame.Until(() => P.avatar == avatar && Sprite("UIRoot/FixedRoot/UIMain/img_head") == "avatar_" + avatar);
        Assert.Equal("avatar_" + avatar, Sprite(Modify + "/img_head"));
        Close(Modify);
        Close(Info);
    }

    [Fact]
    public void ChangeTitleShowsInTheHall()
    {
        OpenInfo();
        int index = P.availableTitle.FindIndex(t => t.title != P.title);
        int title = P.availableTitle[index].title;
        Assert.True(Driver.Click(Info + "/btn_change_title"));
        string row = "UIRoot/PopupRoot/UIModifyTitle/title_content/item_title#" + index + "/btn_equ";
        TestGame.Until(() => Driver.Find(row) != null);
        Assert.True(Driver.Click(row));
        string image = Singleton<NativeCache>.Instance.GetImgName(title);
        TestGame.Until(() => P.title == title && Sprite("UIRoot/FixedRoot/UIMain/img_title_value") == image);
        Assert.Equal(image, Sprite(Info + "/img_title_value"));
        Close(Info);
    }

    [Fact]
    public void ChangeCountryShowsOnTheProfile()
    {
        OpenModify();
        var countries = Singleton<NativeCache>.Instance.GetCountryNativeCfg();
        int index = countries.FindIndex(c => c.code != P.country);
        CountryResVo country = countries[index];
        Assert.True(Driver.Click(Modify + "/btn_changge_flag"));
        TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIModifyCountry/content/item#" + index) != null);
        Assert.True(Driver.Click("UIRoot/PopupRoot/UIModifyCountry/content/item#" + index));
        TestGame.Until(() => P.country == country.code && Sprite(Modify + "/img_nat") == country.img_name);
        Assert.Equal(Singleton<NativeCache>.Instance.GetCountryName(country.code), TestGame.Text(Modify + "/text_natname"));
        Close(Modify);
        Close(Info);
        OpenInfo();
        Assert.Equal(country.img_name, Sprite(Info + "/img_flag"));
        Close(Info);
    }

    // The settings screen as the table's setting button opens it, here in the hall (at the table the
    // redeem and bind buttons are disabled).
    private static void OpenSetting()
    {
        TestGame.Hall();
        UIView.ShowUI<SettingView>();
        TestGame.Until(() => Driver.Find(Setting + "/sli_music") != null);
    }

    [Fact]
    public void RedeemACodeAddsItsReward()
    {
        OpenSetting();
        ServerState s = TestGame.Server.State;
        string code = s.Codes.Keys.First(c => !s.RedeemedCodes.Contains(c));
        Reward reward = s.Codes[code][0];
        int coin = P.coin, gem = P.gem;
        Assert.True(Driver.Type(Setting + "/input_code", code));
        Assert.True(Driver.Click(Setting + "/btn_redeem"));
        TestGame.Until(() => P.coin + P.gem == coin + gem + reward.quantity
            && TestGame.Text("UIRoot/FixedRoot/UIMain/txt_top_coin") == P.coin.ToString()
            && TestGame.Text("UIRoot/FixedRoot/UIMain/txt_top_gem") == P.gem.ToString());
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
        int coin = P.coin;
        Assert.True(Driver.Type(Setting + "/input_code", "NOSUCHCODE"));
        Assert.True(Driver.Click(Setting + "/btn_redeem"));
        TestGame.Until(() => TestGame.Text(Tip) == ErrorUtil.GetError("INVALID_CODE"));
        Assert.NotEqual("INVALID_CODE", ErrorUtil.GetError("INVALID_CODE"));
        Assert.Equal(coin, P.coin);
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
