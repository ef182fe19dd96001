using System;
using StubPlayer;
using StubSdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestGame;

// The SDK path on the stand-in Android. The shared program restarts on Android for a test and on the
// desktop after it: a new SdkManager reads the platform in Awake, as at start.
public class SdkTests
{
    [Fact]
    public void TheProgramSignsInThroughTheSdkAndReachesTheHall()
    {
        OnAndroid(() =>
        {
            var user = (UserProxy)AppFacade.Instance.RetrieveProxy(UserProxy.NAME);
            Assert.Equal(AndroidSdk.AccessToken, user.SdkInfo.touchUser.accessToken);
            Assert.Equal(AndroidSdk.Uid, user.SdkInfo.touchUser.uid);
            Assert.Equal("Guest" + AndroidSdk.Uid, user.SdkInfo.touchUser.name);
        });
    }

    [Fact]
    public void AProductPurchaseShowsTheSdkPriceAndEndsUnpaid()
    {
        OnAndroid(() =>
        {
            int gem = TestGame.Server.State.Player.gem, coin = TestGame.Server.State.Player.coin;
            var store = (StoreProxy)AppFacade.Instance.RetrieveProxy(StoreProxy.NAME);
            TestGame.Until(() => store.Price.Count > 0);
            Assert.True(Driver.Click("UIRoot/FixedRoot/UIMain/btn_shop/btn_func"));
            TestGame.Until(() => TestGame.Text("UIRoot/NormalRoot/UIStore/item_purchase/txt_buy_price") == "NT$30");
            Assert.True(Driver.Click("UIRoot/NormalRoot/UIStore/item_purchase/btn_buy"));
            TestGame.Until(() => TestGame.Text("UIRoot/PopMsgRoot/UIPopNotice/txt_tips") == "儲值失敗。");
            Assert.Equal(gem, TestGame.Server.State.Player.gem);
            Assert.Equal(coin, TestGame.Server.State.Player.coin);
            Driver.Click("UIRoot/NormalRoot/UIStore/btn_close");
        });
    }

    [Fact]
    public void BindingFromTheHallsSettingsGoesThroughTheSdkAndShowsItsFailure()
    {
        OnAndroid(() =>
        {
            const string setting = "UIRoot/PopupRoot/UISetting";
            Assert.True(Driver.Click("UIRoot/FixedRoot/UIMain/btn_more/btn_func"));
            Shown(setting + "/btn_google");
            Assert.True(Driver.Click(setting + "/btn_google"));
            Until(() => Driver.Find("UIRoot/PopMsgRoot/UIMessageBox/btn_right") != null);
            Assert.True(Driver.Click("UIRoot/PopMsgRoot/UIMessageBox/btn_right"));
            Until(() => Text(Tip) == "綁定賬號失敗！");
            Close(setting);
        });
    }

    private static void OnAndroid(Action inHall)
    {
        TestGame.Hall();
        try
        {
            Restart(RuntimePlatform.Android);
            inHall();
        }
        finally
        {
            Restart(RuntimePlatform.WindowsPlayer);
        }
    }

    private static void Restart(RuntimePlatform platform)
    {
        Application.platform = platform;
        AndroidSdk.Register();
        UnityEngine.Object.Destroy(GameObject.Find("SdkManager"));
        Engine.Step();
        var sdk = new GameObject("SdkManager");
        UnityEngine.Object.DontDestroyOnLoad(sdk);
        sdk.AddComponent<SdkManager>();
        MgrHelper.GameMgr.RestartGame();
        TestGame.Until(() => SceneManager.GetActiveScene().name == "Loading");
        TestGame.Hall();
    }
}
