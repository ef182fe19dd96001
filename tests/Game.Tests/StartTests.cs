using StubPlayer;
using StubServer;
using UnityEngine.SceneManagement;
using Xunit;
using static TestGame;

public class StartTests
{
    [Fact]
    public void TheProgramReachesTheHallWithTheServersUser()
    {
        Hall();
        Assert.Equal(State.Player.coin.ToString(), Text("UIRoot/FixedRoot/UIMain/txt_top_coin"));
        Assert.Equal(State.Player.level.ToString(), Text("UIRoot/FixedRoot/UIMain/txt_lv_num"));
    }

    // The server goes away with the hall shown; once it answers again on its address, the box's
    // button restarts the program through Loading to the hall.
    [Fact]
    public void ADroppedConnectionShowsTheBoxWhoseButtonRestartsToTheHall()
    {
        Hall();
        const string box = "UIRoot/PopMsgRoot/UIMessageBox";
        int port = Server.HttpPort;
        Server.Stop();
        Until(() => Text(box + "/txt_content") == "網絡異常,連接已斷開");
        Server = StandInServer.Start(port);
        Server.Log = null;
        Assert.True(Driver.Click(box + "/btn_middle"));
        Until(() => SceneManager.GetActiveScene().name == "Loading");
        Hall();
    }
}
