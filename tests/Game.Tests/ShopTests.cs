using System;
using System.Collections.Generic;
using System.Linq;
using StubPlayer;
using StubServer;
using UnityEngine;
using Xunit;
using static TestGame;

// Bag, store, VIP, month card and bankruptcy aid, run from the hall's buttons.
public class ShopTests
{
    const string Hall = "UIRoot/FixedRoot/UIMain";
    const string Bag = "UIRoot/NormalRoot/UIBag";
    const string Store = "UIRoot/NormalRoot/UIStore";

    // userGet, as the VIP upgrade sends it: the client takes the server's user again.
    static void Reload()
    {
        User.SendUserGet();
        TestGame.Until(() => TestGame.Text(Hall + "/txt_lv_vip") == "VIP" + State.Player.vip
            && TestGame.Text(Hall + "/txt_top_coin") == State.Player.coin.ToString()
            && User.UserInfo.todayBankruptcyAidCount == State.Player.todayBankruptcyAidCount);
    }

    static void OpenBag()
    {
        Assert.True(Driver.Click(Hall + "/btn_bag/btn_func"));
        Started("panel_all");
    }

    // Runs frames until the tab's rows have started (their Start fills them in).
    static void Started(string panel)
    {
        TestGame.Until(() =>
        {
            int n = Rows(panel).Count;
            return n > 0 && Enumerable.Range(0, n).All(i => Driver.Find(Bag + "/" + panel + "/item#" + i + "/txt_gmk") != null);
        });
    }

    // The rows of a bag tab: the row view of each.
    static List<BagItemView> Rows(string panel)
    {
        GameObject go = Driver.Find(Bag + "/" + panel);
        var rows = new List<BagItemView>();
        for (int i = 0; go != null && i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            if (child.activeSelf && child.GetComponent<BagItemView>() != null) rows.Add(child.GetComponent<BagItemView>());
        }
        return rows;
    }

    // The path of an item's row (its button is <row>/btn_use).
    static string Row(string panel, int typeId)
    {
        int index = Rows(panel).FindIndex(r => r.Data.typeId == typeId.ToString());
        Assert.True(index >= 0, Driver.Tree(Bag));
        return Bag + "/" + panel + "/item#" + index;
    }

    // Clicks an item's row button once the row has started (its Start makes the button).
    static void Use(string panel, int typeId)
    {
        TestGame.Until(() => Driver.Find(Row(panel, typeId) + "/btn_use") != null);
        Assert.True(Driver.Click(Row(panel, typeId) + "/btn_use"));
    }

    // A row's name: "Name×count", or the name alone for one.
    static bool Shows(string row, string name, int count)
    {
        return TestGame.Text(row + "/txt_gmk") == (count > 1 ? name + "×" + count : name);
    }

    [Fact]
    public void TheBagShowsEveryItemKindInItsRowAndTheBoxTabOnlyBoxes()
    {
        TestGame.Hall();
        var kinds = new Dictionary<int, Type>
        {
            { 1, typeof(BagRenameCardView) }, { 7, typeof(BagMonthCardView) }, { 8, typeof(BagDoubleExpCardView) },
            { 12, typeof(BagBoxView) }, { 23, typeof(BagNormalView) }, { 3, typeof(BagSellView) }, { 6, typeof(BagOtherView) },
        };
        foreach (int id in kinds.Keys) Hold(id, 1);
        OpenBag();

        List<BagItemView> rows = Rows("panel_all");
        lock (State) Assert.Equal(State.Items.Count(i => i.quantity > 0), rows.Count);
        foreach (var kind in kinds)
        {
            Assert.IsType(kind.Value, rows.Single(r => r.Data.typeId == kind.Key.ToString()));
        }
        Assert.Null(Driver.Find(Row("panel_all", 6) + "/btn_use"));

        Assert.True(Driver.Toggle(Bag + "/but_box", true));
        Assert.Null(Driver.Find(Bag + "/panel_all"));
        Started("panel_box");
        List<BagItemView> boxes = Rows("panel_box");
        lock (State) Assert.Equal(State.Items.Count(i => i.quantity > 0 && ItemUtil.IsBox(i.typeId.ToString())), boxes.Count);
        Assert.All(boxes, b => Assert.IsType<BagBoxView>(b));
        Assert.True(Driver.Toggle(Bag + "/but_all", true));
        Assert.Null(Driver.Find(Bag + "/panel_box"));
        Close(Bag);
    }

    [Fact]
    public void UsingItemsAnswersByTheirKindAndUpdatesTheBag()
    {
        TestGame.Hall();
        Hold(23, 2);
        Hold(8, 1);
        OpenBag();

        int tips = State.Player.buff.highLevelAiTips;
        int left = State.ShopItemCount(23);
        Use("panel_all", 23);
        TestGame.Until(() => User.UserInfo.buff.highLevelAiTips == tips + 1 && State.ShopItemCount(23) == left - 1);
        TestGame.Until(() => Shows(Row("panel_all", 23), "Play tips", left - 1));

        Use("panel_all", 8);
        TestGame.Until(() => User.UserInfo.buff.doubleExp > ServerState.Now() && User.InDoubleExpCard());
        Assert.Equal(State.Player.buff.doubleExp, User.UserInfo.buff.doubleExp);
        Close(Bag);
    }

    [Fact]
    public void TheRenameCardFromTheBagRenamesThePlayer()
    {
        TestGame.Hall();
        Hold(1, 1);
        OpenBag();
        int cards = State.ShopItemCount(1);
        Use("panel_all", 1);
        const string modify = "UIRoot/PopupRoot/UIModifyUserInfo";
        Shown(modify + "/if_name");
        string name = "Ace" + cards;
        Assert.True(Driver.Type(modify + "/if_name", name));
        Assert.True(Driver.Click(modify + "/btn_change_name"));
        TestGame.Until(() => TestGame.Text(Hall + "/text_name") == name && State.ShopItemCount(1) == cards - 1);
        Assert.Equal(name, State.Player.name);
        Close(modify);
        Close(Bag);
    }

    [Fact]
    public void OpeningBoxesShowsTheirRewardsThreeToAPage()
    {
        TestGame.Hall();
        Hold(11, 6);
        Hold(12, 1);
        Hold(3, 1);
        OpenBag();
        int coin = State.Player.coin;
        int boxes = State.ShopItemCount(11);
        Use("panel_all", 11);
        TestGame.Until(() => Driver.Find(Bag + "/openbox/btn_open") != null);
        Assert.Equal(boxes + "個Gift box", TestGame.Text(Bag + "/openbox/txt_name"));
        Assert.True(Driver.Toggle(Bag + "/openbox/tog_2", true));
        Assert.False(Driver.Find(Bag + "/openbox/tog_1").GetComponent<UnityEngine.UI.Toggle>().isOn);
        Assert.True(Driver.Click(Bag + "/openbox/btn_open"));

        // Five boxes: coins and five items, six rewards on two pages.
        TestGame.Until(() => Driver.Find(Bag + "/reward/page#1/item#2") != null);
        Assert.Equal(coin + 5000, State.Player.coin);
        Assert.Equal(boxes - 5, State.ShopItemCount(11));
        TestGame.Until(() => TestGame.Text(Bag + "/reward/page#0/item#0/txt_gmk") == "Coin×5000");
        // One box is left, so back returns to the open panel.
        Assert.True(Driver.Click(Bag + "/reward/but_back"));
        TestGame.Until(() => Driver.Find(Bag + "/reward") == null && TestGame.Text(Bag + "/openbox/txt_name") == "1個Gift box");
        Assert.True(Driver.Click(Bag + "/openbox/img_bg_mask_2"));
        TestGame.Until(() => Driver.Find(Bag + "/openbox") == null);
        TestGame.Until(() => TestGame.Text(Bag + "/txt_top_coin") == State.Player.coin.ToString());

        // A wood box next: its one key shows as "1/1", whatever the gift box's toggles held.
        Use("panel_all", 12);
        TestGame.Until(() => TestGame.Text(Bag + "/openbox/txt_key") == "1/1");
        Assert.True(Driver.Click(Bag + "/openbox/img_bg_mask_2"));
        Close(Bag);
    }

    [Fact]
    public void ABoxWithoutItsKeyIsNotOpened()
    {
        TestGame.Hall();
        Hold(13, 1);
        Assert.Equal(0, State.ShopItemCount(4));
        OpenBag();
        Use("panel_all", 13);
        TestGame.Until(() => TestGame.Text(Tip) == "You need a Silver key to open this box.");
        Assert.Null(Driver.Find(Bag + "/openbox"));
        Assert.Equal(1, State.ShopItemCount(13));
        Close(Bag);
    }

    [Fact]
    public void SellingTakesTheSliderCountForCoins()
    {
        TestGame.Hall();
        Hold(101, 5);
        OpenBag();
        int coin = State.Player.coin;
        int have = State.ShopItemCount(101);
        Use("panel_all", 101);
        const string sell = "UIRoot/PopupRoot/UIBagSell";
        TestGame.Until(() => TestGame.Text(sell + "/txt_max") == have.ToString());
        Assert.True(Driver.Slide(sell + "/sli_num", 4));
        Assert.Equal("200", TestGame.Text(sell + "/txt_total_price"));
        Assert.True(Driver.Click(sell + "/btn_sell"));
        TestGame.Until(() => TestGame.Text(Bag + "/txt_top_coin") == (coin + 200).ToString() && Driver.Find(sell) == null);
        Assert.Equal(have - 4, State.ShopItemCount(101));
        TestGame.Until(() => Shows(Row("panel_all", 101), "Sticker 1 fragment", have - 4));
        Close(Bag);
    }

    [Fact]
    public void TheStoreSellsForGemsAfterTheConfirmBox()
    {
        TestGame.Hall();
        Money(0, 100);
        Assert.True(Driver.Click(Hall + "/btn_shop/btn_func"));
        TestGame.Until(() => Driver.Find(Store + "/sv_purchase/list_purchase/item_purchase#2") != null);
        Assert.False(Driver.Click(Store + "/sv_purchase/list_purchase/item_purchase#0/btn_buy"));

        Assert.True(Driver.Toggle(Store + "/tog_common", true));
        Assert.Null(Driver.Find(Store + "/sv_purchase"));
        const string coins = Store + "/ui_shop/panel_common/sv_common/list_common/item_store#0";
        Assert.Equal("10", TestGame.Text(coins + "/txt_buy_price"));
        int gem = State.Player.gem;
        int coin = State.Player.coin;
        Assert.True(Driver.Click(coins + "/btn_buy"));
        TestGame.Until(() => Driver.Find("UIRoot/PopMsgRoot/UIMessageBox/btn_right") != null);
        Assert.True(Driver.Click("UIRoot/PopMsgRoot/UIMessageBox/btn_right"));
        TestGame.Until(() => TestGame.Text(Store + "/txt_top_gem") == (gem - 10).ToString()
            && TestGame.Text(Store + "/txt_top_coin") == (coin + 10000).ToString());

        Assert.True(Driver.Click(Store + "/but_favo"));
        TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIStoreActivity/scroll_rect/page/item") != null);
        Close("UIRoot/PopupRoot/UIStoreActivity");

        Assert.True(Driver.Toggle(Store + "/tog_vip", true));
        Assert.Equal(State.Player.vip == 0, Driver.Find(Store + "/ui_shop/panel_vip/vip_lock") != null);
        Assert.True(Driver.Click(Store + "/ui_shop/panel_vip/bnt_vip"));
        TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIVip") != null && Driver.Find(Store) == null);
        Close("UIRoot/PopupRoot/UIVip");
    }

    [Fact]
    public void NotEnoughGemsIsRefusedByTheClient()
    {
        TestGame.Hall();
        int keep = State.Player.gem;
        Money(State.Player.coin, 30, false);
        Assert.True(Driver.Click(Hall + "/btn_shop/btn_func"));
        Assert.True(Driver.Toggle(Store + "/tog_common", true));
        const string rename = Store + "/ui_shop/panel_common/sv_common/list_common/item_store#1";
        TestGame.Until(() => TestGame.Text(rename + "/txt_buy_price") == "50");
        Assert.True(Driver.Click(rename + "/btn_buy"));
        Assert.Equal("Not enough gems.", TestGame.Text(Tip));
        Assert.Null(Driver.Find("UIRoot/PopMsgRoot/UIMessageBox"));
        Money(0, keep);
        Close(Store);
    }

    [Fact]
    public void TheVipCentreBrowsesLevelsAndRechargesInTheStore()
    {
        TestGame.Hall();
        const string vip = "UIRoot/PopupRoot/UIVip";
        Assert.True(Driver.Click(Hall + "/btn_vip/btn_func"));
        Shown(vip + "/item_vip#9");
        int level = Math.Max(1, User.UserInfo.vip);
        Assert.Equal("VIP" + User.UserInfo.vip, TestGame.Text(vip + "/txt_lv_vip"));
        Assert.Equal("VIP" + level + " benefits", TestGame.Text(vip + "/txt_content_title"));
        if (level < 3)
        {
            Assert.True(Driver.Click(vip + "/btn_right"));
            Assert.Equal("VIP" + (level + 1) + " benefits", TestGame.Text(vip + "/txt_content_title"));
            Assert.True(Driver.Click(vip + "/btn_left"));
            Assert.Equal("VIP" + level + " benefits", TestGame.Text(vip + "/txt_content_title"));
        }
        Assert.True(Driver.Click(vip + "/btn_buy"));
        TestGame.Until(() => Driver.Find(Store + "/sv_purchase/list_purchase/item_purchase") != null && Driver.Find(vip) == null);
        Close(Store);
    }

    [Fact]
    public void TheVipUpgradePushShowsTheGiftAndTheNewLevelAndItsConfirmOpensTheMail()
    {
        TestGame.Hall();
        int next = State.Player.vip + 1;
        Assert.True(next <= 3);
        TestGame.Server.Push("notification_s", "{\"name\":\"VIP_UPGRADE\",\"data\":{\"vip\":" + next + "}}");
        const string gift = "UIRoot/PopupRoot/UIVipGift";
        TestGame.Until(() => TestGame.Text(gift + "/txt_vip") == "VIP" + next);
        Shown(gift);
        TestGame.Until(() => TestGame.Text(Hall + "/txt_lv_vip") == "VIP" + next);
        Assert.Equal("Coin×" + State.Cfg("User", "vip_list", "vip_" + next, "reward")[0]["quantity"], TestGame.Text(gift + "/txt_name_gift"));
        Assert.True(Driver.Click(gift + "/btn_ensure"));
        TestGame.Until(() => Driver.Find("UIRoot/PopupRoot/UIMail") != null && Driver.Find(gift) == null);
        Assert.Contains(State.Mails, m => m.title == "VIP" + next + " gift");
        Close("UIRoot/PopupRoot/UIMail");

        lock (State) State.Player.vip = next - 1;
        Reload();
    }

    [Fact]
    public void TheMonthCardSendsToTheStoreWithoutACardAndCollectsOnceADayWithOne()
    {
        TestGame.Hall();
        const string card = "UIRoot/PopupRoot/UIMonthcard";
        Assert.True(Driver.Click(Hall + "/btn_card/btn_func"));
        Shown(card + "/btn_welfare");
        Assert.True(Driver.Click(card + "/btn_welfare"));
        TestGame.Until(() => Driver.Find(Store + "/sv_purchase") != null && Driver.Find(card) == null);
        Close(Store);

        Hold(7, 1);
        OpenBag();
        Use("panel_all", 7);
        TestGame.Until(() => User.IsInMonthCard() && State.InMonthCard());
        Close(Bag);

        int gem = State.Player.gem + (int)State.Cfg("User", "Month_card", "reward")[0]["quantity"];
        Assert.True(Driver.Click(Hall + "/btn_card/btn_func"));
        TestGame.Until(() => TestGame.Text(card + "/btn_welfare/Text") == "領取");
        string days = TestGame.Text(card + "/node_content/content_2/txt_2");
        Assert.True(Driver.Click(card + "/btn_welfare"));
        TestGame.Until(() => TestGame.Text(card + "/btn_welfare/Text") == "已領取");
        Assert.NotEqual(days, TestGame.Text(card + "/node_content/content_2/txt_2"));
        Assert.False(Driver.Click(card + "/btn_welfare"));
        TestGame.Until(() => TestGame.Text(Hall + "/txt_top_gem") == gem.ToString());
        Close(card);
    }

    [Fact]
    public void BankruptAtHallActivationGivesTheAidWhileAidIsLeftThenTheBankruptcyView()
    {
        TestGame.Hall();
        int keep = State.Player.coin;
        int min = (int)State.Cfg("User", "Bankruptcy", "min_coin");
        int aidCoin = (int)State.Cfg("User", "Bankruptcy", "free_aid")[0]["quantity"];
        while (User.UserInfo.todayBankruptcyAidCount < User.GetMaxBankruptcyAidCount())
        {
            int count = User.UserInfo.todayBankruptcyAidCount;
            lock (State) State.Player.coin = min / 2;
            UIView.ShowUI<HallView>();
            const string aid = "UIRoot/PopupRoot/UIBankruptAid";
            Shown(aid + "/btn_confirm");
            Assert.Equal(count + 1, State.Player.todayBankruptcyAidCount);
            Assert.Equal(min / 2 + aidCoin, State.Player.coin);
            Assert.Contains(aidCoin.ToString(), TestGame.Text(aid + "/txt_desc1"));
            TestGame.Until(() => TestGame.Text(Hall + "/txt_top_coin") == State.Player.coin.ToString());
            Assert.True(Driver.Click(aid + "/btn_confirm"));
            TestGame.Until(() => Driver.Find(aid) == null);
        }

        lock (State) State.Player.coin = min / 2;
        UIView.ShowUI<HallView>();
        const string bankrupt = "UIRoot/PopupRoot/UIBankrupt";
        Shown(bankrupt + "/btn_buy");
        Assert.Equal(min / 2, State.Player.coin);
        Assert.True(Driver.Click(bankrupt + "/btn_buy"));
        TestGame.Until(() => Driver.Find(Store + "/sv_purchase") != null && Driver.Find(bankrupt) == null);
        Close(Store);

        lock (State)
        {
            State.Player.coin = keep;
            State.Player.todayBankruptcyAidCount = 0;
        }
        Reload();
    }
}
