using System.Collections.Generic;
using System.Linq;
using StubPlayer;
using StubServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

// Friends, guild, chat, mail and rank, run from the hall's buttons.
public class SocialTests
{
    private const string Main = "UIRoot/FixedRoot/UIMain";
    private const string Social = "UIRoot/NormalRoot/UISocial";
    private const string Popup = "UIRoot/PopupRoot";
    private const string Box = "UIRoot/PopMsgRoot/UIMessageBox";

    private static GuildProxy Guild
    {
        get { return AppFacade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy; }
    }

    private static void Click(string path)
    {
        Assert.True(Driver.Click(path), path + "\n" + Driver.Tree());
    }

    private static void Type(string path, string text)
    {
        Assert.True(Driver.Type(path, text), path + "\n" + Driver.Tree());
    }

    private static void ShowsTip(string text)
    {
        TestGame.Until(() => TestGame.Text(Tip) == text);
    }

    // The social screen on the friend or the guild tab.
    private static void OpenSocial(bool friends)
    {
        TestGame.Hall();
        if (Driver.Find(Social) == null)
        {
            Click(Main + "/btn_friend/btn_func");
        }
        TestGame.Until(() => Driver.Find(Social) != null);
        Assert.True(Driver.Toggle(Social + "/tab_union", true));
        if (friends)
        {
            Assert.True(Driver.Toggle(Social + "/tab_friend", true));
        }
    }

    private static void CloseSocial()
    {
        Click(Social + "/btn_close");
        TestGame.Until(() => Driver.Find(Social) == null);
    }

    // The active rows of a list, and the path of the one whose Text named text shows value.
    private static List<Transform> Rows(string list)
    {
        GameObject go = Driver.Find(list);
        var rows = new List<Transform>();
        for (int i = 0; go != null && i < go.transform.childCount; i++)
        {
            if (go.transform.GetChild(i).gameObject.activeSelf)
            {
                rows.Add(go.transform.GetChild(i));
            }
        }
        return rows;
    }

    // A descendant by name, looked for without making it (Transform.Find makes missing names on blank art).
    private static Transform Child(Transform row, string name)
    {
        for (int i = 0; i < row.childCount; i++)
        {
            Transform child = row.GetChild(i);
            Transform found = child.name == name ? child : Child(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static string RowText(Transform row, string text)
    {
        Transform child = Child(row, text);
        return child == null || child.GetComponent<Text>() == null ? null : child.GetComponent<Text>().text;
    }

    private static string PathOf(string list, Transform row)
    {
        int k = 0;
        foreach (Transform r in Rows(list))
        {
            if (r == row)
            {
                return list + "/" + row.name + "#" + k;
            }
            if (r.name == row.name)
            {
                k++;
            }
        }
        return null;
    }

    private static string Row(string list, string text, string value)
    {
        Transform row = Rows(list).FirstOrDefault(r => RowText(r, text) == value);
        return row == null ? null : PathOf(list, row);
    }

    private static void Push(string name, int id = 0)
    {
        TestGame.Server.Push("notification_s", "{\"name\":\"" + name + "\",\"data\":{\"id\":" + id + "}}");
    }

    // The player out of any guild, the way the server tells it (a kick or, for the player's own
    // guild, a dismissal), the box that tells it closed.
    private static void NoGuild()
    {
        TestGame.Hall();
        if (State.Membership.gid > 0)
        {
            // The guild's screens fetch on a join; their answers come first.
            Driver.Wait(0.2f);
            Push(State.Membership.role == "leader" ? "GUILD_DISMISS" : "GUILD_KICK");
            TestGame.Until(() => Driver.Find(Box + "/btn_middle") != null && Guild.Gid == 0);
            Click(Box + "/btn_middle");
        }
        TestGame.Until(() => Guild.Gid == 0 && Driver.Find(Box) == null);
    }

    // The player joins guild as role (since days ago); the server tells it with GUILD_ACCEPT.
    private static void Join(GuildRow guild, string role = "member", int days = 0)
    {
        NoGuild();
        lock (State)
        {
            State.AddGuildMember(guild, State.Brief(), role, ServerState.Now() - days * 24 * 3600 - 1);
        }
        Push("GUILD_ACCEPT", guild.gid);
        TestGame.Until(() => Guild.Gid == guild.gid && Guild.Info != null && Guild.Info.gid == guild.gid
            && Guild.UserInfoResult.role == role && Driver.Find(Social) == null);
    }

    private static GuildRow Dragons
    {
        get { return State.GuildOf(1); }
    }

    // A new guild led by the player, made with the create popup (gems topped up to its price).
    private static GuildRow Create(string name)
    {
        NoGuild();
        lock (State)
        {
            State.Player.gem = System.Math.Max(State.Player.gem, (int)State.Cfg("Guild", "create_gem"));
        }
        OpenSocial(false);
        Click(Social + "/btn_create");
        Shown(Popup + "/UIGuildCreate/if_input");
        Type(Popup + "/UIGuildCreate/if_input", name);
        Click(Popup + "/UIGuildCreate/btn_create");
        TestGame.Until(() => TestGame.Text(Social + "/txt_guild_name") == name && Driver.Find(Popup + "/UIGuildCreate") == null);
        return State.Guilds.Single(g => g.name == name);
    }

    // ---- friends ----

    [Fact]
    public void FriendTabShowsTheFriendsAndTheAddPopupTheRecommendedPlayers()
    {
        OpenSocial(true);
        int max = (int)State.Cfg("friend", "max");
        TestGame.Until(() => TestGame.Text(Social + "/txt_friendsNum") == State.Friends.Count + "/" + max);
        Assert.Equal(State.Friends.Select(f => f.name).OrderBy(n => n), Rows(Social + "/content_friend").Select(r => RowText(r, "txt_name")).OrderBy(n => n));

        var recommended = State.Others.Where(p => !State.Invitations.Any(i => i.inviterUid == p.uid)).Select(p => p.name).ToList();
        var friends = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        TestGame.Until(() => friends.Recommends.Count == recommended.Count);
        Click(Social + "/but_add");
        TestGame.Until(() => Rows(Popup + "/UIFriendAdd/content_add").Count == recommended.Count);
        Assert.Equal(recommended.OrderBy(n => n), Rows(Popup + "/UIFriendAdd/content_add").Select(r => RowText(r, "txt_name")).OrderBy(n => n));
        Close(Popup + "/UIFriendAdd");
        CloseSocial();
    }

    [Fact]
    public void FriendSearchTakesDigitsAsAUidAndElseAName()
    {
        OpenSocial(true);
        Click(Social + "/but_add");
        string add = Popup + "/UIFriendAdd";
        Profile other = State.Others.Last();

        Type(add + "/InputField", other.uid.ToString());
        Click(add + "/bnt_search");
        TestGame.Until(() => Rows(add + "/content_add").Count == 1 && Row(add + "/content_add", "txt_name", other.name) != null);

        string part = other.name.Substring(1, 2).ToUpper();
        var named = State.Friends.Concat(State.Others).Where(p => p.name.ToUpper().Contains(part)).Select(p => p.name).OrderBy(n => n).ToList();
        Type(add + "/InputField", part);
        Click(add + "/bnt_search");
        TestGame.Until(() => Rows(add + "/content_add").Select(r => RowText(r, "txt_name")).OrderBy(n => n).SequenceEqual(named));
        Close(add);
        CloseSocial();
    }

    [Fact]
    public void InvitingAPlayerMakesAFriendWhenTheyAccept()
    {
        OpenSocial(true);
        Profile other = State.Others.First(p => !State.Invitations.Any(i => i.inviterUid == p.uid));
        var friends = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        TestGame.Until(() => friends.Recommends.Any(p => p.uid == other.uid));
        Click(Social + "/but_add");
        string add = Popup + "/UIFriendAdd";
        TestGame.Until(() => Row(add + "/content_add", "txt_name", other.name) != null);
        Click(Row(add + "/content_add", "txt_name", other.name) + "/btn_add");

        ShowsTip(string.Format("向{0}发送好友请求成功！请等待好友同意！", other.name));
        TestGame.Until(() => Row(Social + "/content_friend", "txt_name", other.name) != null);
        Assert.Contains(State.Friends, f => f.uid == other.uid);
        Assert.Null(Row(add + "/content_add", "txt_name", other.name));
        Close(add);
        CloseSocial();
    }

    [Fact]
    public void AcceptingAFriendRequestAddsTheFriend()
    {
        TestGame.Hall();
        var friends = AppFacade.Instance.RetrieveProxy(FriendProxy.NAME) as FriendProxy;
        lock (State)
        {
            if (State.Invitations.Count == 0)
            {
                Profile p = State.Others.First();
                State.Invitations.Add(new Invitation { id = 100 + State.Friends.Count, inviterUid = p.uid, inviteeUid = State.Player.uid, inviterProfile = p, dateline = ServerState.Now(), lastDateline = ServerState.Now(), status = "pending" });
                friends.SendInfo();
            }
        }
        Invitation invitation = State.Invitations[0];
        TestGame.Until(() => friends.Invitations.Any(i => i.id == invitation.id));
        OpenSocial(true);
        Click(Social + "/but_req");
        string req = Popup + "/UIFriendReq";
        TestGame.Until(() => Row(req + "/content_req", "txt_name", invitation.inviterProfile.name) != null);
        Click(Row(req + "/content_req", "txt_name", invitation.inviterProfile.name) + "/but_talk");

        ShowsTip(string.Format("同意添加{0}为好友！", invitation.inviterProfile.name));
        TestGame.Until(() => Row(Social + "/content_friend", "txt_name", invitation.inviterProfile.name) != null);
        Assert.Contains(State.Friends, f => f.uid == invitation.inviterUid);
        Assert.DoesNotContain(State.Invitations, i => i.id == invitation.id);
        Assert.Null(Row(req + "/content_req", "txt_name", invitation.inviterProfile.name));
        Close(req);
        CloseSocial();
    }

    [Fact]
    public void DeletingASelectedFriendRemovesIt()
    {
        OpenSocial(true);
        Profile friend = State.Friends.First();
        string row = Row(Social + "/content_friend", "txt_name", friend.name);
        Assert.False(Driver.Click(Social + "/but_del"));
        Assert.True(Driver.Toggle(row + "/tog_bg", true));
        Click(Social + "/but_del");

        ShowsTip("删除好友成功！");
        TestGame.Until(() => Row(Social + "/content_friend", "txt_name", friend.name) == null);
        Assert.DoesNotContain(State.Friends, f => f.uid == friend.uid);
        Assert.Equal(State.Friends.Count + "/" + State.Cfg("friend", "max"), TestGame.Text(Social + "/txt_friendsNum"));
        CloseSocial();
    }

    // ---- guild, not joined ----

    [Fact]
    public void RecommendedGuildsFollowTheChosenCountry()
    {
        NoGuild();
        OpenSocial(false);
        string list = Social + "/join_social_content";
        TestGame.Until(() => Row(list, "txt_name_social", State.Guilds.First(g => g.country == State.Player.country).name) != null);

        Click(Social + "/img_bt_flat_bt");
        Shown(Popup + "/UIModifyCountry/content");
        var countries = Singleton<NativeCache>.Instance.GetCountryNativeCfg();
        int hk = countries.FindIndex(c => c.code == "HK");
        Click(Popup + "/UIModifyCountry/content/item#" + hk);
        var expected = State.Guilds.Where(g => g.country == "HK").Select(g => g.name).ToList();
        TestGame.Until(() => Rows(list).Select(r => RowText(r, "txt_name_social")).SequenceEqual(expected));
        TestGame.Until(() => Driver.Find(Popup + "/UIModifyCountry") == null);
        CloseSocial();
    }

    [Fact]
    public void GuildSearchByNameListsTheMatchesOrSaysThereAreNone()
    {
        NoGuild();
        OpenSocial(false);
        Click(Social + "/btn_search");
        string search = Popup + "/UIGuildSearch";
        TestGame.Until(() => Driver.Find(search + "/if_search") != null);

        Type(search + "/if_search", Dragons.name.Substring(0, 4).ToLower());
        Click(search + "/btn_search");
        TestGame.Until(() => Row(search + "/search_content", "txt_name_social", Dragons.name) != null);

        Type(search + "/if_search", "zzz");
        Click(search + "/btn_search");
        TestGame.Until(() => TestGame.Text(search + "/txt_search") == string.Format(StringUtil.GetI18nText("txt_guild_search_empty"), "zzz"));
        Assert.Empty(Rows(search + "/search_content"));
        Close(search);
        CloseSocial();
    }

    [Fact]
    public void ApplyingToAGuildJoinsItAndShowsTheMembersPanel()
    {
        NoGuild();
        OpenSocial(false);
        string row = Social + "/join_social_content/item_guild";
        TestGame.Until(() => TestGame.Text(row + "/txt_name_social") == Dragons.name);
        Click(row);

        // The leader accepts at once (GUILD_ACCEPT closes the screen) and sends a welcome mail.
        TestGame.Until(() => Guild.Gid == Dragons.gid && Driver.Find(Social) == null);
        Assert.Equal("member", State.Membership.role);
        TestGame.Until(() => (AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy).GetMails().Any(m => m.title == "Welcome to " + Dragons.name));

        OpenSocial(false);
        var level = State.Cfg("Guild", "level_list", "level_" + Dragons.level);
        TestGame.Until(() => TestGame.Text(Social + "/txt_member") == Dragons.population + "/" + level["max_member"]);
        Assert.Equal(Dragons.name, TestGame.Text(Social + "/txt_guild_name"));
        Assert.Equal(Dragons.guildCoin + "/" + level["upgrade_gc"], TestGame.Text(Social + "/txt_fund_member"));
        Assert.Equal(Dragons.leaderProfile.name, TestGame.Text(Social + "/txt_president_name"));
        Assert.Null(Driver.Find(Social + "/btn_audit"));
        Assert.True(Driver.Toggle(Social + "/tab_member", true));
        TestGame.Until(() => Rows(Social + "/list_content").Count == State.GuildMembers[Dragons.gid].Count);
        Assert.All(Rows(Social + "/list_content"), r => Assert.False(Child(r, "btn_kick").gameObject.activeSelf));

        Assert.True(Driver.Toggle(Social + "/tab_event", true));
        TestGame.Until(() => RowText(Rows(Social + "/list_content")[0], "txt_event_content") == SocialUtil.GetActionDesc("join", State.Player.name, "", Dragons.name));
        Assert.Equal(State.GuildHistory[Dragons.gid].Count, Rows(Social + "/list_content").Count);
        CloseSocial();
        NoGuild();
    }

    // ---- guild, joined ----

    [Fact]
    public void ContributingAPackageRaisesTheGuildCoinAndTheContribution()
    {
        Join(Dragons);
        int coin = State.Player.coin;
        int guildCoin = Dragons.guildCoin;
        OpenSocial(false);
        Click(Social + "/btn_contribution");
        string view = Popup + "/UIGuildContribute";
        TestGame.Until(() => Driver.Find(view + "/item_guild_contribute/btn_expend") != null);
        Click(view + "/item_guild_contribute#0/btn_expend");

        var package = State.Cfg("Guild", "contribution_package", "list", "package_1");
        int quantity = (int)package["quantity"];
        int added = quantity / (int)State.Cfg("Guild", "donate_coin_to_1_guild_coin");
        TestGame.Until(() => TestGame.Text(view + "/txt_coin_value") == (guildCoin + added) + "/" + State.Cfg("Guild", "level_list", "level_" + Dragons.level)["upgrade_gc"]);
        Assert.Equal(coin - quantity, State.Player.coin);
        Assert.Equal(guildCoin + added, Dragons.guildCoin);
        Assert.Equal(quantity / (int)State.Cfg("Guild", "vip_donate_1_gem_to_coin"), State.Membership.contribution);
        Close(view);
        TestGame.Until(() => TestGame.Text(Social + "/txt_fund_member").StartsWith(Dragons.guildCoin + "/") && Guild.UserInfoResult.contribution == State.Membership.contribution);
        CloseSocial();
        NoGuild();
    }

    [Fact]
    public void ExchangingContributionGivesCoinsFromTheSecondDay()
    {
        Join(Dragons, "member", 2);
        lock (State)
        {
            State.Membership.contribution = 5;
        }
        Guild.SendUserInfo();
        TestGame.Until(() => Guild.UserInfoResult.contribution == 5);
        int coin = State.Player.coin;
        OpenSocial(false);
        Click(Social + "/btn_exchange");
        string view = Popup + "/UIGuildExContribute";
        int max = (int)State.Cfg("Guild", "level_list", "level_" + Dragons.level)["max_exchange_reward"];
        TestGame.Until(() => TestGame.Text(view + "/txt_num") == "(" + max + ")" && TestGame.Text(view + "/txt_contribution_num") == "5");
        Click(view + "/btn_exchange");

        TestGame.Until(() => TestGame.Text(view + "/txt_num") == "(" + (max - 1) + ")");
        Assert.Equal(coin + 1000, State.Player.coin);
        Assert.Equal(4, State.Membership.contribution);
        Assert.StartsWith("獲得 ", TestGame.Text(Tip));
        Close(view);
        CloseSocial();
        NoGuild();
    }

    [Fact]
    public void LeavingShowsTheGuildListAndTheGuildRanksStillOpen()
    {
        Join(Dragons);
        OpenSocial(false);
        Click(Social + "/btn_exit");
        TestGame.Until(() => Driver.Find(Box + "/btn_right") != null);
        Click(Box + "/btn_right");
        ShowsTip("你已经离开" + Dragons.name + "公会");
        TestGame.Until(() => Guild.Gid == 0 && Driver.Find(Social) == null);
        Assert.Equal(0, State.Membership.gid);
        Assert.DoesNotContain(State.GuildMembers[Dragons.gid], m => m.uid == State.Player.uid.ToString());

        OpenSocial(false);
        TestGame.Until(() => Driver.Find(Social + "/guild_un_join/btn_create") != null);
        CloseSocial();

        // The screens that read the guild's gid: the rank's guild tab and the guild activity's ranking.
        Click(Main + "/btn_list/btn_func");
        Assert.True(Driver.Toggle(Popup + "/UIRank/top_guild", true));
        TestGame.Until(() => Driver.Find(Popup + "/UIRank/my_guild_item_2") != null && Driver.Find(Popup + "/UIRank/my_guild_item") == null);
        Close(Popup + "/UIRank");
        Assert.Contains(State.Events, e => e.typeId == ((int)enActivity.enRank_Guild).ToString());
        string bar = PathUtil.GetActivityBar(ActivityUtil.GetIcon(enActivity.enRank_Guild)).name;
        string activity = "UIRoot/NormalRoot/UIActivity";
        Click(Main + "/btn_activty/btn_func");
        System.Func<Transform> guildItem = () => Rows(activity).FirstOrDefault(r => Child(r, "img_item_icon") != null
            && Child(r, "img_item_icon").GetComponent<Image>().sprite != null && Child(r, "img_item_icon").GetComponent<Image>().sprite.name == bar);
        TestGame.Until(() => guildItem() != null);
        Click(PathOf(activity, guildItem()) + "/img_item_icon");
        TestGame.Until(() => Driver.Find(Popup + "/UIActivityInfo/btn_rank") != null);
        Click(Popup + "/UIActivityInfo/btn_rank");
        TestGame.Until(() => Driver.Find(Popup + "/UIRankActivity/my_guild_item_2") != null);
        Close(Popup + "/UIRankActivity");
        Close(Popup + "/UIActivityInfo");
        Click(activity + "/btn_close");
        TestGame.Until(() => Driver.Find(activity) == null);
    }

    [Fact]
    public void KickAndDismissPushesTakeThePlayerOutOfTheGuild()
    {
        Join(Dragons);
        Push("GUILD_KICK");
        TestGame.Until(() => TestGame.Text(Box + "/txt_content") == "你被踢出工會了。" && Guild.Gid == 0);
        Click(Box + "/btn_middle");
        Assert.Equal(0, State.Membership.gid);
        Assert.DoesNotContain(State.GuildMembers[Dragons.gid], m => m.uid == State.Player.uid.ToString());

        GuildRow other;
        lock (State)
        {
            other = State.NewGuild("Short Lived", new Profile { uid = 100100, name = "Rex", country = "US" });
        }
        Join(other);
        Push("GUILD_DISMISS");
        TestGame.Until(() => TestGame.Text(Box + "/txt_content") == "你所在的工會解散了。" && Guild.Gid == 0);
        Click(Box + "/btn_middle");
        Assert.Null(State.GuildOf(other.gid));
        OpenSocial(false);
        TestGame.Until(() => Driver.Find(Social + "/guild_un_join/btn_create") != null);
        CloseSocial();
    }

    // ---- guild, led by the player ----

    [Fact]
    public void CreatingAGuildChecksTheNameLengthAndSpendsGems()
    {
        NoGuild();
        lock (State)
        {
            State.Player.gem = System.Math.Max(State.Player.gem, (int)State.Cfg("Guild", "create_gem"));
        }
        int gem = State.Player.gem;
        OpenSocial(false);
        Click(Social + "/btn_create");
        string view = Popup + "/UIGuildCreate";
        Shown(view + "/if_input");
        Type(view + "/if_input", "Owls");
        Click(view + "/btn_create");
        ShowsTip("請輸入大於5少於20個字的公會名字。");
        Assert.Equal(0, State.Membership.gid);

        Type(view + "/if_input", "Night Owls");
        Click(view + "/btn_create");
        ShowsTip("創建Night Owls公會成功！");
        TestGame.Until(() => TestGame.Text(Social + "/txt_guild_name") == "Night Owls" && Driver.Find(view) == null);
        Assert.Equal(gem - (int)State.Cfg("Guild", "create_gem"), State.Player.gem);
        Assert.Equal("leader", State.Membership.role);
        TestGame.Until(() => TestGame.Text(Main + "/txt_top_gem") == State.Player.gem.ToString());
        // The leader's panel: the join requests button with their count, the dismiss button on the own row.
        TestGame.Until(() => TestGame.Text(Social + "/btn_audit/txt_tips") == State.GuildRequests[State.Membership.gid].Count.ToString());
        Assert.NotNull(Driver.Find(Social + "/list_content/item_guild_mgr/btn_dimiss"));
        CloseSocial();
        NoGuild();
    }

    [Fact]
    public void TheLeaderAcceptsARequestAndPromotesDemotesAndKicksInTheMemberPopup()
    {
        GuildRow guild = Create("Night Owls");
        GuildRequestRow request = State.GuildRequests[guild.gid][0];
        Click(Social + "/btn_audit");
        string apply = Popup + "/UIGuildApplyFor";
        TestGame.Until(() => Row(apply + "/audit_content", "txt_name_member", request.profile.name) != null);
        Sprite flag = PathUtil.GetFlag(StringUtil.GetFlagName(request.profile.country));
        Assert.Same(flag, Driver.Find(Row(apply + "/audit_content", "txt_name_member", request.profile.name) + "/img_country").GetComponent<Image>().sprite);
        Click(Row(apply + "/audit_content", "txt_name_member", request.profile.name) + "/btn_adopt");
        TestGame.Until(() => Row(apply + "/audit_content", "txt_name_member", request.profile.name) == null);
        Assert.Contains(State.GuildMembers[guild.gid], m => m.uid == request.uid);
        Close(apply);

        Click(Social + "/btn_member");
        string members = Popup + "/UIGuildMemberMgr/member_content";
        TestGame.Until(() => Row(members, "txt_name_member", request.profile.name) != null);
        Click(Row(members, "txt_name_member", request.profile.name) + "/btn_up");
        TestGame.Until(() => RowText(Driver.Find(Row(members, "txt_name_member", request.profile.name)).transform, "txt_position") == StringUtil.GetI18nText("coleader"));
        Assert.Equal("coleader", State.GuildMembers[guild.gid].Single(m => m.uid == request.uid).role);
        Click(Row(members, "txt_name_member", request.profile.name) + "/btn_drop");
        TestGame.Until(() => State.GuildMembers[guild.gid].Single(m => m.uid == request.uid).role == "member");

        TestGame.Until(() => Driver.Find(Row(members, "txt_name_member", request.profile.name) + "/btn_kick") != null);
        Click(Row(members, "txt_name_member", request.profile.name) + "/btn_kick");
        string confirm = Popup + "/UIGuildMemberMgr/ui_confirm";
        TestGame.Until(() => TestGame.Text(confirm + "/txt_name_info") == request.profile.name);
        Assert.Same(flag, Driver.Find(confirm + "/bg_info").GetComponent<Image>().sprite);
        Assert.Contains(State.GuildMembers[guild.gid], m => m.uid == request.uid);
        Click(confirm + "/btn_yes");
        TestGame.Until(() => Row(members, "txt_name_member", request.profile.name) == null && Driver.Find(confirm) == null);
        Assert.DoesNotContain(State.GuildMembers[guild.gid], m => m.uid == request.uid);
        Close(Popup + "/UIGuildMemberMgr");
        CloseSocial();
        NoGuild();
    }

    [Fact]
    public void TheLeaderChangesTheDeclarationAndTheFlagAndUpgrades()
    {
        GuildRow guild = Create("Night Owls");
        Click(Social + "/btn_declaration");
        string declaration = Popup + "/UIGuildDeclaration";
        Shown(declaration + "/if_input");
        Type(declaration + "/if_input", "We play at night");
        Click(declaration + "/btn_confirm");
        TestGame.Until(() => TestGame.Text(Social + "/txt_declaration") == "We play at night");
        Assert.Equal("We play at night", guild.introduction);

        Click(Social + "/btn_change_flag");
        Shown(Popup + "/UIModifyCountry/content");
        var countries = Singleton<NativeCache>.Instance.GetCountryNativeCfg();
        int us = countries.FindIndex(c => c.code == "US");
        Click(Popup + "/UIModifyCountry/content/item#" + us);
        TestGame.Until(() => guild.country == "US" && Driver.Find(Social + "/img_flag").GetComponent<Image>().sprite.name == PathUtil.GetFlag(countries[us].img_name).name);

        Assert.False(Driver.Click(Social + "/btn_upgrade"));
        Click(Social + "/btn_contribution");
        TestGame.Until(() => Driver.Find(Popup + "/UIGuildContribute/item_guild_contribute/btn_expend") != null);
        Click(Popup + "/UIGuildContribute/item_guild_contribute#0/btn_expend");
        TestGame.Until(() => guild.guildCoin > 0);
        Close(Popup + "/UIGuildContribute");
        TestGame.Until(() => Driver.Click(Social + "/btn_upgrade"));
        TestGame.Until(() => TestGame.Text(Social + "/txt_guild_lv") == "LV.2");
        Assert.Equal(2, guild.level);
        CloseSocial();
        NoGuild();
    }

    [Fact]
    public void DismissingTheGuildAsksFirstAndShowsTheGuildListAgain()
    {
        GuildRow guild = Create("Night Owls");
        Click(Social + "/list_content/item_guild_mgr/btn_dimiss");
        string box = "UIRoot/PopMsgRoot/UIMessageBoxTitle";
        TestGame.Until(() => TestGame.Text(box + "/txt_title") == StringUtil.GetI18nText("txt_guild_dismiss_title"));
        Assert.NotNull(State.GuildOf(guild.gid));
        Click(box + "/btn_right");
        TestGame.Until(() => Guild.Gid == 0 && Driver.Find(Social) == null);
        Assert.Null(State.GuildOf(guild.gid));
        Assert.Equal(0, State.Membership.gid);
        OpenSocial(false);
        TestGame.Until(() => Driver.Find(Social + "/guild_un_join/btn_create") != null);
        CloseSocial();
    }

    // ---- chat ----

    private const string Chat = "UIRoot/PopupRoot/UIChat";

    private static void OpenChat()
    {
        TestGame.Hall();
        Click(Main + "/img_marquee");
        TestGame.Until(() => Driver.Find(Chat + "/input_chat") != null);
    }

    [Fact]
    public void APublicMessageCostsCoinsAndShowsInTheChatAndTheMarquee()
    {
        OpenChat();
        int coin = State.Player.coin;
        Type(Chat + "/input_chat", "My error, good game all");
        Click(Chat + "/btn_send");
        TestGame.Until(() => Row(Chat + "/content_chat", "txt_chat_content", "My error, good game all") != null);
        Assert.Equal("我", RowText(Driver.Find(Row(Chat + "/content_chat", "txt_chat_content", "My error, good game all")).transform, "txt_name"));
        Assert.Equal(coin - 10, State.Player.coin);
        TestGame.Until(() => TestGame.Text(Main + "/txt_top_coin") == State.Player.coin.ToString());
        // The marquee shows each message a few seconds, in turn.
        TestGame.Until(() => TestGame.Text(Main + "/txt_talk").Contains("My error, good game all"), 40);
        Close(Chat);
    }

    [Fact]
    public void TheGuildChannelNeedsAGuildAndKeepsItsOwnMessages()
    {
        NoGuild();
        OpenChat();
        Assert.True(Driver.Toggle(Chat + "/tog_guild", true));
        Type(Chat + "/input_chat", "Anyone here");
        Click(Chat + "/btn_send");
        ShowsTip("You are not in a guild.");
        Close(Chat);

        Join(Dragons);
        OpenChat();
        Assert.True(Driver.Toggle(Chat + "/tog_guild", true));
        int coin = State.Player.coin;
        Type(Chat + "/input_chat", "Hello guild");
        Click(Chat + "/btn_send");
        TestGame.Until(() => Row(Chat + "/content_chat", "txt_chat_content", "Hello guild") != null);
        Assert.Equal(coin, State.Player.coin);
        Assert.True(Driver.Toggle(Chat + "/tog_public", true));
        TestGame.Until(() => Row(Chat + "/content_chat", "txt_chat_content", "Hello guild") == null);
        Close(Chat);
        NoGuild();
    }

    // ---- mail ----

    private const string Mail = "UIRoot/PopupRoot/UIMail";

    // A new mail, told with MAIL_NEW; the hall's red dot shows, and the mail screen opens on it.
    private static MailRow NewMail(string title, List<Reward> attachments)
    {
        TestGame.Hall();
        MailRow mail;
        lock (State)
        {
            mail = State.SocialMail(title, "Mail for a test.", attachments);
        }
        Push("MAIL_NEW");
        var mails = AppFacade.Instance.RetrieveProxy(MailProxy.NAME) as MailProxy;
        TestGame.Until(() => mails.GetMails().Any(m => m.id == mail.id) && Driver.Find(Main + "/btn_email/img_task") != null);
        Click(Main + "/btn_email/btn_func");
        TestGame.Until(() => Row(Mail + "/unread_item_list", "txt_name", title) != null);
        return mail;
    }

    [Fact]
    public void OpeningANewMailReadsItAndMovesItToTheReadTab()
    {
        MailRow mail = NewMail("Just a note", null);
        Click(Row(Mail + "/unread_item_list", "txt_name", mail.title) + "/btn_look");
        TestGame.Until(() => TestGame.Text(Mail + "/img_mail_content/txt_name_open") == mail.title);
        Assert.Equal(mail.content, TestGame.Text(Mail + "/img_mail_content/txt_content"));
        Assert.Null(Driver.Find(Mail + "/img_mail_content/btn_get"));
        TestGame.Until(() => mail.openDateline > 0 && Row(Mail + "/unread_item_list", "txt_name", mail.title) == null);

        Click(Mail + "/img_mail_content/btn_back");
        Assert.True(Driver.Toggle(Mail + "/top_read", true));
        TestGame.Until(() => Row(Mail + "/read_item_list", "txt_name", mail.title) != null);
        Assert.True(Driver.Toggle(Mail + "/top_unread", true));
        Close(Mail);
    }

    [Fact]
    public void TakingAMailsAttachmentsGivesTheRewards()
    {
        var rewards = new List<Reward>
        {
            new Reward { type = "currency", typeId = ServerState.CoinId, quantity = 700 },
            new Reward { type = "item", typeId = 8, quantity = 1 },
        };
        MailRow mail = NewMail("Two gifts", rewards);
        int coin = State.Player.coin;
        int cards = State.Items.Where(i => i.typeId == 8).Sum(i => i.quantity);
        Click(Row(Mail + "/unread_item_list", "txt_name", mail.title) + "/btn_look");
        TestGame.Until(() => Rows(Mail + "/img_mail_content/sv_icon").Count == 2);
        Click(Mail + "/img_mail_content/btn_get");

        ShowsTip("我領取了郵件附件！");
        TestGame.Until(() => mail.collectDateline > 0 && TestGame.Text(Main + "/txt_top_coin") == State.Player.coin.ToString());
        Assert.Equal(coin + 700, State.Player.coin);
        Assert.Equal(cards + 1, State.Items.Where(i => i.typeId == 8).Sum(i => i.quantity));
        Assert.Null(Driver.Find(Mail + "/img_mail_content/btn_get"));
        Click(Mail + "/img_mail_content/btn_back");
        Close(Mail);
    }

    // ---- rank ----

    [Fact]
    public void RankTabsShowTheListsTheOwnRankAndTheRewards()
    {
        // The guild tab seen without a guild first: the own guild row is then filled for the guild joined.
        NoGuild();
        string rank = Popup + "/UIRank";
        Click(Main + "/btn_list/btn_func");
        Assert.True(Driver.Toggle(rank + "/top_guild", true));
        TestGame.Until(() => Driver.Find(rank + "/my_guild_item_2") != null);
        Close(rank);
        Join(Dragons);
        var ranks = AppFacade.Instance.RetrieveProxy(RankProxy.NAME) as RankProxy;
        ranks.SendRankList();
        TestGame.Until(() => ranks.GetMyRank(enRankTab.enRankTab_Guild) != null);
        Click(Main + "/btn_list/btn_func");
        var cfg = (AppFacade.Instance.RetrieveProxy(ConfigProxy.NAME) as ConfigProxy).Cfg.Rank;

        string[] tabs = { "top_rich", "top_win", "top_gift_point" };
        string[] mine = { "my_rich_item", "my_win_item", "my_gift_item" };
        for (int tab = 1; tab <= 3; tab++)
        {
            Assert.True(Driver.Toggle(rank + "/" + tabs[tab - 1], true));
            MyRankData my = ranks.GetMyRank((enRankTab)tab);
            TestGame.Until(() => RowText(Driver.Find(rank + "/" + mine[tab - 1]).transform, "txt_reward_content") == cfg.GetReward((enRankTab)tab, my.rank)[0].quantity.ToString());
            Assert.Equal(ranks.GetRanks((enRankTab)tab).Count, Rows(rank + "/rich_item_list").Count);
        }

        Assert.True(Driver.Toggle(rank + "/top_guild", true));
        int mineGuild = State.Guilds.OrderByDescending(g => g.guildCoin).ToList().FindIndex(g => g.gid == Dragons.gid) + 1;
        TestGame.Until(() => TestGame.Text(rank + "/my_guild_item/txt_name") == Dragons.name);
        Assert.Equal("LV." + Dragons.level, TestGame.Text(rank + "/my_guild_item/txt_lv"));
        Assert.NotNull(Driver.Find(rank + "/my_guild_item/img_country"));
        Assert.NotNull(Driver.Find(rank + "/my_guild_item/txt_value"));
        Assert.Equal(cfg.GetReward(enRankTab.enRankTab_Guild, mineGuild)[0].quantity.ToString(), TestGame.Text(rank + "/my_guild_item/txt_reward_content"));
        Assert.Equal(State.Guilds.Count, Rows(rank + "/guild_item_list").Count);
        Assert.Null(Driver.Find(rank + "/my_guild_item_2"));
        Close(rank);
        NoGuild();
        ranks.SendRankList();
        TestGame.Until(() => ranks.GetMyRank(enRankTab.enRankTab_Guild) == null);
    }
}
