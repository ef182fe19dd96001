using Xunit;

public class StartTests
{
    [Fact]
    public void TheProgramReachesTheHallWithTheServersUser()
    {
        TestGame.Hall();
        Assert.Equal(TestGame.Server.State.Player.coin.ToString(), TestGame.Text("UIRoot/FixedRoot/UIMain/txt_top_coin"));
        Assert.Equal(TestGame.Server.State.Player.level.ToString(), TestGame.Text("UIRoot/FixedRoot/UIMain/txt_lv_num"));
    }
}
