using System;
using System.IO;
using System.Linq;
using StubPlayer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The two other starts, run inside the shared program: the resource update (GameManager.CheckUpdate
// with AppConst.UpdateMode on, in a data folder of the test's own) and the account list scene.
public class UpdateTests
{
    [Fact]
    public void TheUpdateUnpacksDownloadsAndThenFetchesOnlyAChangedFile()
    {
        TestGame.Hall();
        string id = Guid.NewGuid().ToString("N");
        // The asset server's folder for this test, under the stand-in server's assets/.
        string remote = Path.Combine(TestGame.Server.DataFolder, "assets", id);
        Directory.CreateDirectory(Path.Combine(remote, "sub"));
        File.WriteAllText(Path.Combine(remote, "a.txt"), "a1");
        File.WriteAllText(Path.Combine(remote, "sub", "b.txt"), "b1");
        WriteList(remote);

        string data = Application.DataFolder;
        var loading = AppFacade.Instance.RetrieveProxy(LoadingProxy.NAME) as LoadingProxy;
        string asset = loading.ServersCfg.asset;
        string local = Path.Combine(Path.GetTempPath(), "update-test-" + id);
        try
        {
            Application.DataFolder = local;
            AppConst.UpdateMode = true;
            loading.ServersCfg.asset = TestGame.Server.HttpUrl + "assets/" + id + "/";
            // A packaged file, unpacked on the first start.
            Directory.CreateDirectory(Application.streamingAssetsPath);
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "version.txt"), "packed.txt|x\n");
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "packed.txt"), "p");

            Update();
            Assert.Equal("p", File.ReadAllText(PathUtil.DataPath + "packed.txt"));
            Assert.Equal("a1", File.ReadAllText(PathUtil.DataPath + "a.txt"));
            Assert.Equal("b1", File.ReadAllText(PathUtil.DataPath + "sub/b.txt"));
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "outside.txt")));

            // Second start: only b.txt changed on the server.
            DateTime old = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(PathUtil.DataPath + "a.txt", old);
            File.WriteAllText(Path.Combine(remote, "sub", "b.txt"), "b2");
            WriteList(remote);
            Update();
            Assert.Equal("b2", File.ReadAllText(PathUtil.DataPath + "sub/b.txt"));
            Assert.Equal(old, File.GetLastWriteTimeUtc(PathUtil.DataPath + "a.txt"));
        }
        finally
        {
            AppConst.UpdateMode = false;
            loading.ServersCfg.asset = asset;
            Application.DataFolder = data;
            MgrHelper.GameMgr.State = enGameMgrState.Hall;
            Directory.Delete(remote, true);
            Directory.Delete(local, true);
        }
    }

    // version.txt of the folder's files ("name|md5"), plus a line that leaves the data folder.
    private static void WriteList(string remote)
    {
        string[] names = { "a.txt", "sub/b.txt" };
        string list = string.Concat(names.Select(n => n + "|" + CryptUtil.md5file(Path.Combine(remote, n)) + "\n"));
        File.WriteAllText(Path.Combine(remote, "version.txt"), list + "../outside.txt|0\n");
    }

    private static void Update()
    {
        bool done = false;
        MgrHelper.GameMgr.CheckUpdate(() => done = true);
        TestGame.Until(() => done);
    }

    [Fact]
    public void TheAccountPickedInTheListIsTheOneLoggedIn()
    {
        TestGame.Hall();
        SceneManager.LoadScene("Login");
        var accounts = TestGame.Server.State.Accounts.Where(a => a.access_token != null).ToList();
        string list = "UIRoot/FixedRoot/UILogin/task_content";
        TestGame.Until(() => Driver.Find(list) != null && Driver.Find(list).transform.childCount == accounts.Count);
        for (int i = 0; i < accounts.Count; i++)
        {
            Assert.Contains("uid: " + accounts[i].uid + ",", TestGame.Text(list + "/item_login#" + i + "/txt_desc"));
        }
        Assert.True(Driver.Click(list + "/item_login#1/btn_login"));
        TestGame.Until(() => SceneManager.GetActiveScene().name == "Loading");
        TestGame.Hall();
        Assert.Equal(accounts[1].uid, TestGame.Server.State.Player.uid.ToString());
        Assert.Equal("Mei", TestGame.Text("UIRoot/FixedRoot/UIMain/text_name"));
        Assert.True(Driver.Click("UIRoot/FixedRoot/UIMain/btn_more/btn_func"));
        TestGame.Until(() => TestGame.Text("UIRoot/PopupRoot/UISetting/txt_user_id") == "用户ID：" + accounts[1].uid);
        TestGame.Close("UIRoot/PopupRoot/UISetting");
    }
}
