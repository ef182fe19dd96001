using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using StubPlayer;
using StubServer;
using UnityEngine;
using Xunit;

// Stickers, tasks and achievements, sign-in, the boon rewards, the daily activities and the hall ads,
// run on the screens' own buttons, and the refusals of the stand-in server they rest on.
public class BoonTests
{
    const string Hall = "UIRoot/FixedRoot/UIMain";
    const string Tip = "UIRoot/PopMsgRoot/UIPopNotice/txt_tips";
    const string Sticker = "UIRoot/NormalRoot/UISticker";
    const string Draw = "UIRoot/PopupRoot/UIStickerDraw";
    const string DrawResult = "UIRoot/PopupRoot/UIStickerDrawReslut";
    const string Unlock = "UIRoot/PopupRoot/UIStickerUnlock";
    const string Upgrade = "UIRoot/PopupRoot/UIStickerUpgrade";
    const string Preview = "UIRoot/PopupRoot/UIStickerPreview";
    const string Task = "UIRoot/NormalRoot/UITask";
    const string SignIn = "UIRoot/PopupRoot/UISignIn";
    const string Boon = "UIRoot/PopupRoot/UIBoon";
    const string Activity = "UIRoot/NormalRoot/UIActivity";
    const string Detail = "UIRoot/PopupRoot/UIActivityInfo";
    const string Rank = "UIRoot/PopupRoot/UIRankActivity";
    const string Mini = "UIRoot/PopupRoot/UIGameActivity";
    const string NotReady = "This reward is not ready yet.";

    static ServerState State
    {
        get { return TestGame.Server.State; }
    }

    static T Proxy<T>(string name) where T : class
    {
        return AppFacade.Instance.RetrieveProxy(name) as T;
    }

    static UserProxy User
    {
        get { return Proxy<UserProxy>(UserProxy.NAME); }
    }

    static JToken Cfg(params string[] path)
    {
        return State.Cfg(path);
    }

    // Waits for the object, then for the popup animation (0.2 s) that makes a view ignore Hide.
    static void Appear(string path)
    {
        TestGame.Until(() => Driver.Find(path) != null);
        Driver.Wait(0.3f);
    }

    static void Open(string button, string view)
    {
        Assert.True(Driver.Click(Hall + "/" + button + "/btn_func"));
        Appear(view);
    }

    static void Close(string view)
    {
        Driver.Wait(0.3f);
        Assert.True(Driver.Click(view + "/btn_close"));
        TestGame.Until(() => Driver.Find(view) == null);
    }

    // The player holds at least coin coins and gem gems (at most when less), as the client sees it.
    static void Money(int coin, int gem, bool atLeast = true)
    {
        lock (State)
        {
            State.Player.coin = atLeast ? Math.Max(State.Player.coin, coin) : Math.Min(State.Player.coin, coin);
            State.Player.gem = atLeast ? Math.Max(State.Player.gem, gem) : Math.Min(State.Player.gem, gem);
        }
        User.SendMeImportantInfo();
        TestGame.Until(() => User.UserInfo.coin == State.Player.coin && User.UserInfo.gem == State.Player.gem);
    }

    // The player holds exactly quantity of an item, as the client sees it.
    static void Hold(int typeId, int quantity)
    {
        lock (State)
        {
            int have = State.ShopItemCount(typeId);
            if (have < quantity) State.Grant(new List<Reward> { new Reward { type = "item", typeId = typeId, quantity = quantity - have } });
            else if (have > quantity) State.TakeItem(typeId, have - quantity);
        }
        User.SendMeImportantInfo();
        TestGame.Until(() => ItemUtil.GetNum(typeId.ToString()) == quantity);
    }

    // Sends a request through the client's proxy (the screens' buttons do not send it in this state)
    // and waits for the server's refusal to show, after closing a tip still shown.
    static void Refused(Action send, string tip)
    {
        if (Driver.Find(Tip) != null)
        {
            Assert.True(Driver.Click("UIRoot/PopMsgRoot/UIPopNotice/btn_close"));
            TestGame.Until(() => Driver.Find(Tip) == null);
        }
        send();
        TestGame.Until(() => TestGame.Text(Tip) == tip);
    }

    static string Tips(JToken rewards)
    {
        var list = rewards.Select(r => new RewardVo { type = (string)r["type"], typeId = (int)r["type_id"], quantity = (int)r["quantity"] }).ToList();
        return string.Format(StringUtil.GetI18nText("txt_reward_obtain_tips"), ItemUtil.GetRewardTips(list));
    }

    // ---- stickers ----

    static string Row(StickerRow sticker)
    {
        return Sticker + "/sticker_content/item_sticker#" + State.Stickers.IndexOf(sticker);
    }

    static void OpenStickers()
    {
        TestGame.Hall();
        Open("btn_face", Sticker + "/sticker_content/item_sticker#" + (State.Stickers.Count - 1));
    }

    static JToken StickerLevel(StickerRow sticker)
    {
        return Cfg("Sticker", "list", "sticker_" + sticker.stickerId, "level_list", "level_" + sticker.level);
    }

    static int Fragment(StickerRow sticker)
    {
        return (int)Cfg("Sticker", "list", "sticker_" + sticker.stickerId, "fragment_item_id");
    }

    [Fact]
    public void TheStickerListShowsTheStickersAndEquipMarksTheChosenOneInUse()
    {
        OpenStickers();
        int owned = State.Stickers.Count(t => t.level > 0);
        Assert.Equal(string.Format("已收集表情：{0} / {1}", owned, State.Stickers.Count), TestGame.Text(Sticker + "/all_sticker_bar_value"));
        Assert.Equal(Cfg("Sticker", "cost", "coin").ToString(), TestGame.Text(Sticker + "/txt_const_coin"));

        StickerRow old = State.Stickers.First(t => t.stickerId == State.StickerSet);
        StickerRow next = State.Stickers.First(t => t.level > 0 && t.stickerId != State.StickerSet);
        Assert.Equal("装备中", TestGame.Text(Row(old) + "/txt_btname"));
        Assert.True(Driver.Click(Row(next) + "/btn_operation"));
        TestGame.Until(() => State.StickerSet == next.stickerId && TestGame.Text(Tip) == "表情装备成功，可以在牌局使用了！"
            && TestGame.Text(Row(next) + "/txt_btname") == "装备中" && TestGame.Text(Row(old) + "/txt_btname") == "裝備");
        Assert.Equal(next.stickerId, Proxy<StickerProxy>(StickerProxy.NAME).Sticker);
        Close(Sticker);
    }

    [Fact]
    public void DrawingWithCoinsAndWithGemsTakesTheCostAndGivesFragments()
    {
        TestGame.Hall();
        int coinCost = (int)Cfg("Sticker", "cost", "coin"), gemCost = (int)Cfg("Sticker", "cost", "gem");
        OpenStickers();
        Money(coinCost, gemCost);
        Assert.True(Driver.Click(Sticker + "/btn_draw"));
        Appear(Draw + "/btn_ordinary");

        foreach (bool gem in new[] { false, true })
        {
            int money = gem ? State.Player.gem : State.Player.coin;
            var before = State.Stickers.ToDictionary(Fragment, t => State.ShopItemCount(Fragment(t)));
            Assert.True(Driver.Click(Draw + (gem ? "/btn_senior" : "/btn_ordinary")));
            TestGame.Until(() => TestGame.Text(DrawResult + "/txt_amount") == (gem ? "x3" : "x1"));
            Driver.Wait(0.3f);
            int drawn = before.Keys.Single(id => State.ShopItemCount(id) != before[id]);
            Assert.Equal(before[drawn] + (gem ? 3 : 1), State.ShopItemCount(drawn));
            Assert.Equal(money - (gem ? gemCost : coinCost), gem ? State.Player.gem : State.Player.coin);
            Assert.Equal(ItemUtil.GetName(drawn.ToString()), TestGame.Text(DrawResult + "/txt_sticker_name"));
            TestGame.Until(() => TestGame.Text(Sticker + "/txt_top_coin") == State.Player.coin.ToString()
                && TestGame.Text(Sticker + "/txt_top_gem") == State.Player.gem.ToString());
            Assert.True(Driver.Click(DrawResult + "/btn_confirm"));
            TestGame.Until(() => Driver.Find(DrawResult) == null);
        }
        Close(Draw);
        Close(Sticker);
    }

    [Fact]
    public void FragmentsUnlockAStickerAndOpenItsUpgrade()
    {
        TestGame.Hall();
        StickerRow sticker = State.Stickers.First(t => t.level == 0 && t.upgradeEndDateline == 0);
        int need = (int)StickerLevel(sticker)["fragment"];
        Hold(Fragment(sticker), need);
        OpenStickers();
        Assert.Equal("未擁有", TestGame.Text(Row(sticker) + "/txt_btname"));
        Assert.True(Driver.Click(Row(sticker) + "/btn_unlock"));
        TestGame.Until(() => TestGame.Text(Unlock + "/img_progress_bar_value") == need + " / " + need);
        Driver.Wait(0.3f);
        Assert.True(Driver.Click(Unlock + "/btn_upgrade"));
        TestGame.Until(() => sticker.level == 1 && Driver.Find(Unlock) == null && Driver.Find(Upgrade + "/pan_cur_level/item_level_star_mini") != null
            && TestGame.Text(Row(sticker) + "/txt_btname") == "裝備");
        Assert.Equal(StickerUtil.GetName(sticker.stickerId) + ",表情强化成功！", TestGame.Text(Tip));
        Assert.Equal(0, State.ShopItemCount(Fragment(sticker)));
        Assert.Equal("強 化", TestGame.Text(Upgrade + "/txt_free"));
        Close(Upgrade);
        Close(Sticker);
    }

    [Fact]
    public void AnUpgradeRunsItsTimeAndGemsSpeedItUp()
    {
        TestGame.Hall();
        StickerRow sticker = State.Stickers.First(t => t.level > 0 && t.upgradeEndDateline == 0
            && StickerLevel(t) != null && (int)StickerLevel(t)["time"] > 0 && t.level < (int)Cfg("Sticker", "list", "sticker_" + t.stickerId, "max_level"));
        int level = sticker.level;
        int time = (int)StickerLevel(sticker)["time"];
        int cost = (int)Math.Ceiling(time / (double)(int)Cfg("Sticker", "speed_up_per_gem"));
        Hold(Fragment(sticker), (int)StickerLevel(sticker)["fragment"]);
        Money(0, cost);
        OpenStickers();
        Assert.True(Driver.Click(Row(sticker) + "/btn_upgrade"));
        TestGame.Until(() => TestGame.Text(Upgrade + "/txt_free") == "強 化");
        Driver.Wait(0.3f);
        Assert.True(Driver.Click(Upgrade + "/btn_upgrade"));
        TestGame.Until(() => sticker.upgradeEndDateline > 0 && TestGame.Text(Upgrade + "/txt_free") == "加 速"
            && Driver.Find(Row(sticker) + "/btn_speedup") != null);
        Assert.Equal(level, sticker.level);
        Assert.InRange(int.Parse(TestGame.Text(Upgrade + "/txt_btn_gem")), cost - 1, cost);

        int gem = State.Player.gem;
        Assert.True(Driver.Click(Upgrade + "/btn_upgrade"));
        TestGame.Until(() => sticker.level == level + 1 && TestGame.Text(Upgrade + "/txt_free") == "強 化"
            && Driver.Find(Row(sticker) + "/pan_level/item_level_star#" + level) != null);
        Assert.Equal(0, sticker.upgradeEndDateline);
        Assert.InRange(gem - State.Player.gem, cost - 1, cost);
        Close(Upgrade);
        Close(Sticker);
    }

    [Fact]
    public void ThePreviewLoopsTheStickersAnimations()
    {
        OpenStickers();
        StickerRow sticker = State.Stickers.First(t => t.level > 0 && t.level < 4);
        Assert.True(Driver.Click(Row(sticker) + "/btn_upgrade") || Driver.Click(Row(sticker) + "/btn_speedup"));
        Appear(Upgrade + "/pan_after/img_preview");
        Assert.True(Driver.Click(Upgrade + "/pan_after/img_preview"));
        string first = string.Format("sticker_{0}_1_{1}", sticker.stickerId, sticker.level + 1);
        string second = string.Format("sticker_{0}_2_{1}", sticker.stickerId, sticker.level + 1);
        TestGame.Until(() => Driver.Find(Preview + "/sticker_1/img_icon/" + first) != null);
        TestGame.Until(() => Driver.Find(Preview + "/sticker_2/img_icon/" + second) != null
            && Driver.Find(Preview + "/sticker_1/img_icon/" + first) == null);
        Close(Preview);
        Close(Upgrade);
        Close(Sticker);
    }

    [Fact]
    public void StickerRequestsWithoutTheirCostAreRefused()
    {
        TestGame.Hall();
        int coinCost = (int)Cfg("Sticker", "cost", "coin");
        int keep = State.Player.coin;
        StickerRow sticker = State.Stickers.First(t => t.level == 0 && t.upgradeEndDateline == 0);
        int need = (int)StickerLevel(sticker)["fragment"];
        Hold(Fragment(sticker), need - 1);
        Money(coinCost - 1, 0, false);
        OpenStickers();

        Assert.True(Driver.Click(Sticker + "/btn_draw"));
        Appear(Draw + "/btn_ordinary");
        Assert.True(Driver.Click(Draw + "/btn_ordinary"));
        TestGame.Until(() => TestGame.Text(Tip) == "Not enough coins.");
        Assert.Null(Driver.Find(DrawResult));
        Assert.Equal(coinCost - 1, State.Player.coin);
        Close(Draw);

        Assert.True(Driver.Click(Row(sticker) + "/btn_unlock"));
        Appear(Unlock + "/btn_upgrade");
        Assert.True(Driver.Click(Unlock + "/btn_upgrade"));
        TestGame.Until(() => TestGame.Text(Tip) == "Not enough items.");
        Assert.Equal(0, sticker.level);
        Assert.Equal(need - 1, State.ShopItemCount(Fragment(sticker)));
        Close(Unlock);
        Close(Sticker);
        Money(keep, 0);
    }

    // ---- tasks and achievements ----

    // The player's VIP level, as the client sees it.
    static void Vip(int vip)
    {
        lock (State) State.Player.vip = vip;
        User.SendUserGet();
        TestGame.Until(() => User.UserInfo.vip == vip);
    }

    static void OpenTasks()
    {
        TestGame.Hall();
        Open("btn_task", Task + "/sv_task/task_bg");
        Assert.True(Driver.Toggle(Task + "/tab_daily", true));
    }

    static string TaskRow(int id)
    {
        return Task + "/sv_task/task_bg#" + Proxy<TaskProxy>(TaskProxy.NAME).GetTaskList()
            .Where(t => Proxy<TaskProxy>(TaskProxy.NAME).GetTaskStatus(t) != enTaskStatus.enLock).ToList().FindIndex(t => t.id == id);
    }

    [Fact]
    public void TheDailyTasksListByStateTheTabsSwitchAndTheVipTaskIsLockedForVip0()
    {
        TestGame.Hall();
        int vip = State.Player.vip;
        Vip(0);
        OpenTasks();
        var tasks = Proxy<TaskProxy>(TaskProxy.NAME);
        TestGame.Until(() => tasks.GetTaskList().Count == State.Missions.Count && tasks.GetActivityValue() == State.Activity);
        var open = State.Missions.Where(m => !(bool)Cfg("Mission", "list", "mission_" + m.id, "vip_only")).ToList();
        Assert.Equal(open.Count, Enumerable.Range(0, 10).Count(i => Driver.Find(Task + "/sv_task/task_bg#" + i) != null));
        Assert.NotNull(Driver.Find(Task + "/sv_task/task_bg_more/btn_vip"));
        Assert.Equal(State.Activity + "/100", TestGame.Text(Task + "/txt_sli_active"));
        // Finished rows first, then the unfinished, then the collected.
        var order = tasks.GetTaskList().Select(t => tasks.GetTaskStatus(t)).Where(s => s != enTaskStatus.enLock).ToList();
        Assert.Equal(order.OrderBy(s => (int)s).ToList(), order);
        foreach (MissionRow m in open)
        {
            Assert.Equal(m.value + "/" + Cfg("Mission", "list", "mission_" + m.id, "value"), TestGame.Text(TaskRow(m.id) + "/txt_task"));
            Assert.Equal(m.collectDateline > 0, Driver.Find(TaskRow(m.id) + "/img_complete") != null);
        }

        Assert.True(Driver.Toggle(Task + "/tab_achievement", true));
        TestGame.Until(() => Driver.Find(Task + "/achic_item#" + (State.Achievements.Count - 1)) != null && Driver.Find(Task + "/pan_task") == null);
        Assert.True(Driver.Toggle(Task + "/tab_daily", true));
        TestGame.Until(() => Driver.Find(Task + "/sv_task/task_bg_more") != null && Driver.Find(Task + "/pan_achievement") == null);

        Assert.True(Driver.Click(Task + "/sv_task/task_bg_more/btn_vip"));
        TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIVip") != null && Driver.Find(Task) == null);
        Close("UIRoot/PopupRoot/UIVip");
        Vip(vip);
    }

    [Fact]
    public void CollectingAFinishedTaskAddsItsActivityAndReward()
    {
        TestGame.Hall();
        MissionRow mission;
        lock (State)
        {
            mission = State.Missions.First(m => !(bool)Cfg("Mission", "list", "mission_" + m.id, "vip_only") && m.collectDateline == 0);
            mission.value = Math.Max(mission.value, (int)Cfg("Mission", "list", "mission_" + mission.id, "value"));
        }
        JToken cfg = Cfg("Mission", "list", "mission_" + mission.id);
        int activity = State.Activity, coin = State.Player.coin;
        OpenTasks();
        TestGame.Until(() => Driver.Find(TaskRow(mission.id) + "/btn_get") != null
            && TestGame.Text(TaskRow(mission.id) + "/txt_task") == mission.value + "/" + cfg["value"]);
        Assert.True(Driver.Click(TaskRow(mission.id) + "/btn_get"));
        TestGame.Until(() => mission.collectDateline > 0 && Driver.Find(TaskRow(mission.id) + "/img_complete") != null
            && TestGame.Text(Task + "/txt_sli_active") == (activity + (int)cfg["activity"]) + "/100");
        Assert.Equal(activity + (int)cfg["activity"], State.Activity);
        Assert.NotNull(Driver.Find(Task + "/img_bg_complete"));
        string reward = ItemUtil.GetRewardTips(cfg["reward"].Select(r => new RewardVo { type = (string)r["type"], typeId = (int)r["type_id"], quantity = (int)r["quantity"] }).ToList());
        TestGame.Until(() => TestGame.Text(Tip) == string.Format(StringUtil.GetI18nText("txt_reward_obtain_tips"),
            StringUtil.GetI18nText("txt_task_activity_name") + "+" + cfg["activity"] + "," + reward));
        if ((string)cfg["reward"][0]["type"] == "currency" && (int)cfg["reward"][0]["type_id"] == ServerState.CoinId)
        {
            TestGame.Until(() => TestGame.Text(Hall + "/txt_top_coin") == (coin + (int)cfg["reward"][0]["quantity"]).ToString());
        }
        Close(Task);
    }

    [Fact]
    public void OpeningAnActivityBoxGivesItsRewardAndShowsTheNextBox()
    {
        TestGame.Hall();
        int box;
        lock (State)
        {
            box = Cfg("Mission", "activity_list").Children<JProperty>().Select(p => (int)p.Value["activity"])
                .Where(a => !State.RewardedActivity.Contains(a)).Min();
            State.Activity = Math.Max(State.Activity, box);
        }
        JToken rewards = Cfg("Mission", "activity_list", "activity_" + box, "reward");
        OpenTasks();
        TestGame.Until(() => TestGame.Text(Task + "/txt_tip") == StringUtil.GetI18nText("txt_task_activity_box_can")
            && Driver.Click(Task + "/btn_reward"));
        TestGame.Until(() => State.RewardedActivity.Contains(box) && TestGame.Text(Tip) == Tips(rewards));
        int next = Cfg("Mission", "activity_list").Children<JProperty>().Select(p => (int)p.Value["activity"]).Where(a => a > box).DefaultIfEmpty(0).Min();
        if (next > 0)
        {
            TestGame.Until(() => Driver.Find(Task + "/img_box_icon").GetComponent<UnityEngine.UI.Image>().sprite.name == "activity_box_" + next);
        }
        Close(Task);
    }

    [Fact]
    public void CollectingAnAchievementLevelAddsAStarAndItsReward()
    {
        TestGame.Hall();
        AchievementRow row;
        lock (State)
        {
            row = State.Achievements.First(a => a.level < (int)Cfg("Achievement", "list", "achievement_" + a.id, "max_level"));
            row.values[row.level] = Math.Max(row.values[row.level], (int)Cfg("Achievement", "list", "achievement_" + row.id, "level_list", "level_" + row.level, "value"));
        }
        int level = row.level;
        JToken rewards = Cfg("Achievement", "list", "achievement_" + row.id, "level_list", "level_" + level, "reward");
        string item = Task + "/achic_item#" + State.Achievements.IndexOf(row);
        OpenTasks();
        Assert.True(Driver.Toggle(Task + "/tab_achievement", true));
        TestGame.Until(() => Driver.Find(item + "/btn_get") != null && Driver.Click(item + "/btn_get"));
        TestGame.Until(() => row.level == level + 1 && Driver.Find(item + "/star_un_" + (level + 1) + "/Par_AchieveStar") != null);
        TestGame.Until(() => Driver.Find(item + "/star_un_" + (level + 1)).GetComponent<UnityEngine.UI.Toggle>().isOn
            && TestGame.Text(Tip) == Tips(rewards));
        Assert.True(Driver.Toggle(Task + "/tab_daily", true));
        Close(Task);
    }

    [Fact]
    public void TaskRewardsTheStateDoesNotAllowAreRefused()
    {
        TestGame.Hall();
        int vip = State.Player.vip;
        Vip(0);
        var tasks = Proxy<TaskProxy>(TaskProxy.NAME);
        MissionRow unfinished, vipOnly;
        int box;
        lock (State)
        {
            unfinished = State.Missions.First(m => !(bool)Cfg("Mission", "list", "mission_" + m.id, "vip_only") && m.collectDateline == 0);
            unfinished.value = (int)Cfg("Mission", "list", "mission_" + unfinished.id, "value") - 1;
            vipOnly = State.Missions.First(m => (bool)Cfg("Mission", "list", "mission_" + m.id, "vip_only"));
            vipOnly.value = (int)Cfg("Mission", "list", "mission_" + vipOnly.id, "value");
            box = Cfg("Mission", "activity_list").Children<JProperty>().Select(p => (int)p.Value["activity"]).Max();
            State.RewardedActivity.Remove(box);
            State.Activity = Math.Min(State.Activity, box - 1);
        }
        int activity = State.Activity;
        Refused(() => tasks.SendTaskComplete(unfinished.id), NotReady);
        Refused(() => tasks.SendTaskComplete(vipOnly.id), "This task is for VIP players.");
        Assert.Equal(0, unfinished.collectDateline + vipOnly.collectDateline);
        Refused(() => tasks.SendActivityBoxReward(box), NotReady);
        Assert.False(State.RewardedActivity.Contains(box));
        Assert.Equal(activity, State.Activity);

        AchievementRow row = State.Achievements.First(a => a.level < (int)Cfg("Achievement", "list", "achievement_" + a.id, "max_level"));
        lock (State) row.values[row.level] = 0;
        int level = row.level;
        Refused(() => Proxy<AchievementProxy>(AchievementProxy.NAME).SendAchievementReward(row.id), NotReady);
        Assert.Equal(level, row.level);
        Vip(vip);
    }

    // ---- sign-in and boon ----

    [Fact]
    public void TheHallOpensTheSignInWhenTodayIsNotSignedAndSigningGivesTheDaysReward()
    {
        TestGame.Hall();
        lock (State) State.SignedToday = false;
        var sign = Proxy<SignInProxy>(SignInProxy.NAME);
        sign.SendSignInInfo();
        TestGame.Until(() => !sign.Info.signed);
        // What the hall's activation sends (HallView.Active).
        AppFacade.Instance.SendNotification("ui_hall_active");
        int day = State.SignInDay;
        string item = SignIn + "/item_sign_reward_" + day;
        Appear(item + "/eff_sign_light");
        int coin = State.Player.coin, gem = State.Player.gem;
        JToken reward = Cfg("Sign_in", "list", "day_" + day, "reward")[0];
        Assert.True(Driver.Click(item));
        TestGame.Until(() => State.SignedToday && Driver.Find(SignIn) == null);
        Assert.Equal(coin + gem + (int)reward["quantity"], State.Player.coin + State.Player.gem);
        Assert.Equal("第" + day + "天簽到成功！獲得" + ItemUtil.GetRewardTips(new List<RewardVo>
        {
            new RewardVo { type = (string)reward["type"], typeId = (int)reward["type_id"], quantity = (int)reward["quantity"] },
        }), TestGame.Text(Tip));

        Open("btn_gift", Boon + "/item_sign/btn_sign");
        TestGame.Until(() => TestGame.Text(Boon + "/item_sign/txt_line2") == StringUtil.GetI18nText("txt_boon_sign_got"));
        Assert.True(Driver.Click(Boon + "/item_sign/btn_sign"));
        Appear(item + "/img_already");
        Assert.False(Driver.Click(item));
        Close(SignIn);
        Close(Boon);
    }

    [Fact]
    public void TheBoonCollectsTheLoginRewardInItsWindow()
    {
        TestGame.Hall();
        lock (State) State.LoginRewardTakenDay = 0;
        var boon = Proxy<BoonProxy>(BoonProxy.NAME);
        boon.SendLoginInfo();
        TestGame.Until(() => boon.GetLoginRewardInfo().nextReward.id == State.LoginRewardId && boon.IsRewardableLogin());
        int id = State.LoginRewardId, coin = State.Player.coin;
        Open("btn_gift", Boon + "/item_login/btn_logingift");
        TestGame.Until(() => TestGame.Text(Boon + "/item_login/txt_time_desc") == StringUtil.GetI18nText("txt_boon_login_unget"));
        Assert.True(Driver.Click(Boon + "/item_login/btn_logingift"));
        TestGame.Until(() => State.LoginRewardId == id + 1 && TestGame.Text(Boon + "/item_login/txt_line2") == "已領取");
        Assert.Equal(coin + 1000, State.Player.coin);
        Assert.Equal("00:00-23:59", TestGame.Text(Boon + "/item_login/txt_time"));
        TestGame.Until(() => TestGame.Text(Hall + "/txt_top_coin") == State.Player.coin.ToString());
        Assert.True(Driver.Click(Boon + "/item_login/btn_logingift"));
        Assert.Equal("還沒到領取時間哦~", TestGame.Text(Tip));
        Close(Boon);
    }

    [Fact]
    public void TheBoonCollectsTheOnlineRewardWhenItsTimeIsUp()
    {
        TestGame.Hall();
        var boon = Proxy<BoonProxy>(BoonProxy.NAME);
        lock (State) State.OnlineRewardLevel = 0;
        boon.SendOnlineInfo();
        TestGame.Until(() => boon.GetCurOnlineRewardLevel() == 0);
        // Stands for the wait: both countdowns started the level's time ago.
        int time = (int)Cfg("online_reward", "level_list", "level_0", "time");
        lock (State) State.OnlineRewardSince = ServerState.Now() - time;
        typeof(BoonProxy).GetField("m_onlineRewardTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(boon, TimeUtil.GetUtcTime() - time);
        JToken reward = Cfg("online_reward", "level_list", "level_0", "reward")[0];
        int coin = State.Player.coin;

        Open("btn_gift", Boon + "/item_online/btn_onlinegift");
        TestGame.Until(() => TestGame.Text(Boon + "/item_online/txt_line2") == ItemUtil.GetName("currency_" + reward["type_id"]) + "×" + reward["quantity"]);
        Assert.True(Driver.Click(Boon + "/item_online/btn_onlinegift"));
        TestGame.Until(() => State.OnlineRewardLevel == 1 && boon.GetCurOnlineRewardLevel() == 1
            && Driver.Find(Boon + "/item_online/txt_desc") != null);
        Assert.Equal(coin + (int)reward["quantity"], State.Player.coin);
        Assert.Equal(Tips(Cfg("online_reward", "level_list", "level_0", "reward")), TestGame.Text(Tip));
        Assert.True(Driver.Click(Boon + "/item_online/btn_onlinegift"));
        Assert.Equal("還沒到領取時間哦~", TestGame.Text(Tip));
        Close(Boon);
    }

    [Fact]
    public void SignInAndBoonRewardsTheStateDoesNotAllowAreRefused()
    {
        TestGame.Hall();
        var boon = Proxy<BoonProxy>(BoonProxy.NAME);
        lock (State)
        {
            int local = ServerState.Now() + State.Player.timeZoneOffset;
            State.LoginRewardTakenDay = local - local % (24 * 3600);
            State.OnlineRewardLevel = 0;
            State.OnlineRewardSince = ServerState.Now();
            State.SignedToday = true;
        }
        var sign = Proxy<SignInProxy>(SignInProxy.NAME);
        sign.SendSignInInfo();
        boon.SendLoginInfo();
        boon.SendOnlineInfo();
        TestGame.Until(() => boon.GetLoginRewardInfo().nextReward.id == State.LoginRewardId && !boon.IsRewardableLogin()
            && boon.GetCurOnlineRewardLevel() == State.OnlineRewardLevel && sign.Info.signed);
        int login = State.LoginRewardId, online = State.OnlineRewardLevel, coin = State.Player.coin;
        Refused(boon.SendLoginReward, NotReady);
        Refused(boon.SendOnlineReward, NotReady);
        SignInCfgVo today = Proxy<ConfigProxy>(ConfigProxy.NAME).Cfg.Sign_in.list["day_" + State.SignInDay];
        Refused(() => sign.SendSignInSignIn(today), "This reward has already been collected.");
        Assert.Equal(login, State.LoginRewardId);
        Assert.Equal(online, State.OnlineRewardLevel);
        Assert.Equal(coin, State.Player.coin);
    }

    // ---- activities ----

    static string Expected(EventRow ev)
    {
        var vo = new DailyActivityVo { id = ev.id, typeId = ev.typeId, param1 = ev.param1, param2 = ev.param2, startDateline = ev.startDateline, endDateline = ev.endDateline };
        int type = int.Parse(ev.typeId);
        switch (ActivityUtil.GetDatailType((enActivity)type))
        {
            case enActivityDatail.enRank:
            {
                int limit = (int)Cfg("Event", "list", ev.typeId, "data", "limit");
                var players = new List<Profile> { State.Brief() }.Concat(State.Friends).Concat(State.Others)
                    .Where(p => ServerState.EventValue(p, type) >= limit).OrderByDescending(p => ServerState.EventValue(p, type)).ToList();
                int rank = players.FindIndex(p => p.uid == State.Player.uid) + 1;
                return ActivityUtil.GetTextContent(vo, limit, ServerState.EventValue(State.Brief(), type), rank);
            }
            case enActivityDatail.enGuildRank:
            {
                var guilds = State.Guilds.OrderByDescending(g => g.guildCoin).ToList();
                int rank = guilds.FindIndex(g => g.gid == State.Membership.gid) + 1;
                int value = rank > 0 ? guilds[rank - 1].guildCoin : 0;
                return ActivityUtil.GetTextContent(vo, (int)Cfg("Event", "list", ev.typeId, "data", "limit"), value, rank);
            }
            case enActivityDatail.enPersion:
                return ActivityUtil.GetTextContent(vo) + " " + string.Format(StringUtil.GetI18nText("txt_activity_progress"), ServerState.EventValue(State.Brief(), type));
            default:
                return ActivityUtil.GetTextContent(vo);
        }
    }

    static void OpenDetail(int index)
    {
        TestGame.Hall();
        Open("btn_activty", Activity + "/item#" + (State.Events.Count - 1));
        Assert.True(Driver.Click(Activity + "/item#" + index + "/img_item_icon"));
        TestGame.Until(() => TestGame.Text(Detail + "/txt_desc") == Expected(State.Events[index]));
        Driver.Wait(0.3f);
    }

    [Fact]
    public void TheActivityListOpensEachKindOfDetailAndPagesThroughThem()
    {
        OpenDetail(0);
        int count = State.Events.Count;
        for (int i = 0; i < count; i++)
        {
            EventRow ev = State.Events[i];
            TestGame.Until(() => TestGame.Text(Detail + "/txt_desc") == Expected(ev) && TestGame.Text(Detail + "/txt_page") == (i + 1) + " / " + count);
            enActivityDatail kind = ActivityUtil.GetDatailType((enActivity)int.Parse(ev.typeId));
            Assert.Equal(kind == enActivityDatail.enRank || kind == enActivityDatail.enGuildRank, Driver.Find(Detail + "/btn_rank") != null);
            Assert.Equal(ev.param2, TestGame.Text(Detail + "/txt_reward_value"));
            if (i + 1 < count) Assert.True(Driver.Click(Detail + "/btn_next"));
        }
        Assert.False(Driver.Click(Detail + "/btn_next"));
        Assert.True(Driver.Click(Detail + "/btn_previous"));
        TestGame.Until(() => TestGame.Text(Detail + "/txt_page") == (count - 1) + " / " + count);
        Close(Detail);
        Close(Activity);
    }

    [Fact]
    public void TheRankButtonShowsTheRankingsWithTheirRewards()
    {
        TestGame.Hall();
        int player = State.Events.FindIndex(e => ActivityUtil.GetDatailType((enActivity)int.Parse(e.typeId)) == enActivityDatail.enRank);
        int guild = State.Events.FindIndex(e => ActivityUtil.GetDatailType((enActivity)int.Parse(e.typeId)) == enActivityDatail.enGuildRank);
        OpenDetail(player);
        int type = int.Parse(State.Events[player].typeId);
        int limit = (int)Cfg("Event", "list", State.Events[player].typeId, "data", "limit");
        var ranked = new List<Profile> { State.Brief() }.Concat(State.Friends).Concat(State.Others)
            .Where(p => ServerState.EventValue(p, type) >= limit).OrderByDescending(p => ServerState.EventValue(p, type)).ToList();
        bool weekend = TimeUtil.GetLocalDateTimeFromUtc(int.Parse(State.Events[player].startDateline)).DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday;
        EventBaseCfgVo cfg = Proxy<ConfigProxy>(ConfigProxy.NAME).Cfg.Event;
        Assert.True(Driver.Click(Detail + "/btn_rank"));
        TestGame.Until(() => Driver.Find(Rank + "/role_item#" + (ranked.Count - 1)) != null);
        Assert.Equal(ActivityUtil.GetTitle((enActivity)type), TestGame.Text(Rank + "/txt_title"));
        Assert.Equal(ranked[0].name, TestGame.Text(Rank + "/role_item#0/txt_name"));
        Assert.Equal((weekend ? cfg.rank_reward.GetWeekendReward(1) : cfg.rank_reward.GetWeekdayReward(1))[0].quantity.ToString(), TestGame.Text(Rank + "/role_item#0/txt_reward_content"));
        Assert.Equal((ranked.FindIndex(p => p.uid == State.Player.uid) + 1).ToString(), TestGame.Text(Rank + "/my_role_item/txt_rank"));
        Close(Rank);

        Assert.True(Driver.Click(Detail + "/btn_" + (guild > player ? "next" : "previous")));
        for (int page = player + (guild > player ? 1 : -1); page != guild; page += guild > player ? 1 : -1)
        {
            EventRow ev = State.Events[page];
            TestGame.Until(() => TestGame.Text(Detail + "/txt_desc") == Expected(ev));
            Assert.True(Driver.Click(Detail + "/btn_" + (guild > player ? "next" : "previous")));
        }
        TestGame.Until(() => TestGame.Text(Detail + "/txt_desc") == Expected(State.Events[guild]));
        Assert.True(Driver.Click(Detail + "/btn_rank"));
        var guilds = State.Guilds.OrderByDescending(g => g.guildCoin).ToList();
        TestGame.Until(() => Driver.Find(Rank + "/guild_item#" + (guilds.Count - 1)) != null);
        Assert.Equal(guilds[0].name, TestGame.Text(Rank + "/guild_item#0/txt_name"));
        Assert.Equal((weekend ? cfg.guild_rank_reward.GetWeekendReward(1) : cfg.guild_rank_reward.GetWeekdayReward(1))[0].quantity.ToString(), TestGame.Text(Rank + "/guild_item#0/txt_reward_content"));
        Assert.Equal(State.Membership.gid <= 0, Driver.Find(Rank + "/my_guild_item_2") != null);
        Close(Rank);
        Close(Detail);
        Close(Activity);
    }

    [Fact]
    public void TheHallAdsOpenTheActivityScreen()
    {
        TestGame.Hall();
        // One button an activity, in the list's order ("UIHalladb(Clone)" also matches its clones).
        string ads = Hall + "/go_ads_zero/UIHalladb(Clone)#";
        for (int i = 0; i < State.Events.Count; i++)
        {
            string icon = Singleton<NativeCache>.Instance.GetActivityIcon((enActivity)int.Parse(State.Events[i].typeId));
            Assert.Equal(icon, Driver.Find(ads + i).GetComponent<UnityEngine.UI.Image>().sprite.name);
        }
        Assert.True(Driver.Click(ads + (State.Events.Count - 1)));
        Appear(Activity + "/item#" + (State.Events.Count - 1));
        Close(Activity);
    }

    // The mini list as the table's activity button opens it (B2TableMediator), here in the hall.
    [Fact]
    public void TheMiniActivityListShowsTheActivitiesOfTheTable()
    {
        TestGame.Hall();
        UIView.ShowUI<DailyActivityMiniView>();
        var games = ActivityUtil.GetGameList(Proxy<ActivityProxy>(ActivityProxy.NAME).GetActivityList());
        Assert.NotEmpty(games);
        Appear(Mini + "/page/item#" + (games.Count - 1));
        for (int i = 0; i < games.Count; i++)
        {
            Assert.Equal(ActivityUtil.GetTitle((enActivity)int.Parse(games[i].typeId)), TestGame.Text(Mini + "/page/item#" + i + "/txt_desc"));
        }
        Assert.Null(Driver.Find(Mini + "/page/item#" + games.Count));
        Close(Mini);
    }
}
