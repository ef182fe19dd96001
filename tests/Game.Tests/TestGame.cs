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
    public static StandInServer Server { get; private set; }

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
}
