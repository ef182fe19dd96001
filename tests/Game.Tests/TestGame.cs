using System.Collections.Generic;
using System.IO;
using StubPlayer;
using StubServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The program booted once for the whole test run, the way the player starts it, against the
// in-process stand-in server.
public static class TestGame
{
    public const string Tip = "UIRoot/PopMsgRoot/UIPopNotice/txt_tips";

    public static StandInServer Server { get; set; }

    public static ServerState State
    {
        get { return Server.State; }
    }

    public static T Proxy<T>(string name) where T : class
    {
        return AppFacade.Instance.RetrieveProxy(name) as T;
    }

    public static UserProxy User
    {
        get { return Proxy<UserProxy>(UserProxy.NAME); }
    }

    // Boots the program on first use and runs frames until the hall shows the server's user.
    public static void Hall()
    {
        if (Server == null)
        {
            string data = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));
            Server = Driver.Boot(new PlayerOptions { DataFolder = data });
            Server.Log = null;
        }
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Hall"
            && Text("UIRoot/FixedRoot/UIMain/text_name") == Server.State.Player.name, 60), Driver.Tree());
    }

    public static string Text(string path)
    {
        GameObject go = Driver.Find(path);
        Text text = go == null ? null : go.GetComponent<Text>();
        return text == null ? null : text.text;
    }

    // Runs frames until the condition holds; fails with the tree when it does not within the time.
    public static void Until(System.Func<bool> done, float seconds = 20)
    {
        Assert.True(Engine.RunUntil(done, seconds), Driver.Tree());
    }

    // Found, and past a popup's opening animation (PopupHelper), during which it takes no Hide.
    public static void Shown(string path)
    {
        Until(() => Driver.Find(path) != null);
        Driver.Wait(0.3f);
    }

    // A popup takes no close while its opening animation plays, so the click is repeated.
    public static void Close(string view)
    {
        Until(() =>
        {
            if (Driver.Find(view) == null) return true;
            Driver.Click(view + "/btn_close");
            return false;
        });
    }

    // The player holds at least coin coins and gem gems (at most, when atLeast is false), as the client sees it.
    public static void Money(int coin, int gem, bool atLeast = true)
    {
        lock (State)
        {
            State.Player.coin = atLeast ? System.Math.Max(State.Player.coin, coin) : System.Math.Min(State.Player.coin, coin);
            State.Player.gem = atLeast ? System.Math.Max(State.Player.gem, gem) : System.Math.Min(State.Player.gem, gem);
        }
        User.SendMeImportantInfo();
        Until(() => User.UserInfo.coin == State.Player.coin && User.UserInfo.gem == State.Player.gem);
    }

    // The player holds exactly quantity of an item, as the client sees it.
    public static void Hold(int typeId, int quantity)
    {
        lock (State)
        {
            int have = State.ShopItemCount(typeId);
            if (have < quantity) State.Grant(new List<Reward> { new Reward { type = "item", typeId = typeId, quantity = quantity - have } });
            else if (have > quantity) State.TakeItem(typeId, have - quantity);
        }
        User.SendMeImportantInfo();
        Until(() => ItemUtil.GetNum(typeId.ToString()) == quantity);
    }
}
