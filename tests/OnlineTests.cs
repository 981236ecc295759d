/*
 * Online features against the GameServer that Game.Start puts on a local port: registering,
 * signing in, the ranking, cloud saves and the daily date check. Each action is a settings or menu
 * command or a direct OnlineManager call, followed by a few frames before the asserts. One test
 * stands up its own HttpListener with one-entry tables and then closes it to show the ranking with
 * no server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class OnlineTests
{
    private static void OpenSettings(string frame)
    {
        Game.Do("press SettingButton OpenFrame");
        Game.Do("press SettingsCanvas " + frame);
    }

    [Fact]
    public void RegisterChecksTheIdAndSignsIn()
    {
        Game.Start();
        OpenSettings("RegisterFrameButtonPressed");
        Game.Do("type RegisterId ab");
        Game.Do("type RegisterPw secret");
        Game.Do("press SettingsCanvas RegisterButtonPressed");
        // The two-letter id is turned down before any frame runs.
        Assert.NotNull(GameObject.Find("RegisterFailIdPopup"));
        Game.Do("press Popups ClosePopup");

        Game.Do("type RegisterId player1");
        Game.Do("press SettingsCanvas RegisterButtonPressed");
        Game.Frames(2);
        Assert.Equal("ID : player1", Game.Text("UserIdText"));
        // The password must not appear in the save file.
        Assert.DoesNotContain("secret", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerData")));

        // The same id a second time fails.
        Game.Do("press SettingsCanvas RegisterFrameButtonPressed");
        Game.Do("press SettingsCanvas RegisterButtonPressed");
        Game.Frames(2);
        Assert.NotNull(GameObject.Find("RegisterFailPopup"));
    }

    [Fact]
    public void LoginRefusesAWrongPasswordAndSignsInWithTheRightOne()
    {
        Game.Start();
        OnlineManager.instance.Register("player2", "right");
        Game.Frames(2);
        // The sign-in from Register is cleared, so only the login can set the id again.
        PlayerData.userId = string.Empty;
        OpenSettings("LoginFrameButtonPressed");
        Game.Do("type LoginId player2");
        Game.Do("type LoginPw wrong");
        Game.Do("press SettingsCanvas LoginButtonPressed");
        Game.Frames(2);
        Assert.NotNull(GameObject.Find("FailPopup"));
        Assert.Equal(string.Empty, PlayerData.userId);

        Game.Do("type LoginPw right");
        Game.Do("press SettingsCanvas LoginButtonPressed");
        Game.Frames(2);
        Assert.Equal("ID : player2", Game.Text("UserIdText"));
    }

    [Fact]
    public void TheRankingShowsTheTopListAndMyRankOrPercentile()
    {
        Game.Start();
        PlayerData.userId = "alice";
        PlayerData.highestDrilLevel = 150;
        GameObject.Find("Main Camera").GetComponent<BasecampObjects>().basecampFunctions[2]();
        Game.Frames(4);
        // Rows read rank, id and score separated by two spaces, one row per line.
        Assert.Equal("1  alice  150\n", Game.Text("RankingText"));
        Assert.Equal("1st", Game.Text("MyRankText"));
        Game.Do("press RankingCanvasClose CloseFrame");

        // 100 players above and 100 below: alice is out of the top list, at the 49th percentile.
        using (HttpClient client = new HttpClient())
        {
            for (int i = 1; i <= 100; i++)
            {
                // Scores 1 to 100 and 201 to 300, so alice's 150 falls between them and high100's
                // 300 leads the list.
                client.GetStringAsync(Game.serverAddress + "postTopScore?id=low" + i + "&score=" + i).Wait();
                client.GetStringAsync(Game.serverAddress + "postTopScore?id=high" + i + "&score=" + (200 + i)).Wait();
            }
        }
        GameObject.Find("Main Camera").GetComponent<BasecampObjects>().basecampFunctions[2]();
        Game.Frames(5);
        Assert.StartsWith("1  high100  300\n", Game.Text("RankingText"));
        Assert.Equal("49%", Game.Text("MyRankText"));
        // The offline table lookup agrees with the percentile shown.
        Assert.Equal("49%", RankingManager.GetMyRankFromOfflineTable());
    }

    [Fact]
    public void TheRankingIsShownFromAShortPercentTableAndWithoutAServer()
    {
        Game.Start();
        // A server whose tables are short: one player, and one percentile entry.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        HttpListener shortTables = new HttpListener();
        shortTables.Prefixes.Add(address);
        shortTables.Start();
        // Every request, whatever its path, gets the same one-entry JSON array, so the top list
        // has one row and the percentile table one entry, shown as 1%.
        Task.Run(() =>
        {
            byte[] answer = Encoding.UTF8.GetBytes("[{\"id\":\"top\",\"score\":\"500\"}]");
            while (shortTables.IsListening)
            {
                HttpListenerContext context = shortTables.GetContext();
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        });
        OnlineManager.instance.serverAddress = address;
        GameObject.Find("Main Camera").GetComponent<BasecampObjects>().basecampFunctions[2]();
        Game.Frames(5);
        Assert.Equal("1  top  500\n", Game.Text("RankingText"));
        Assert.Equal("1%", Game.Text("MyRankText"));
        Game.Do("press RankingCanvasClose CloseFrame");

        // With the listener closed the requests fail, and the rank text is left empty.
        shortTables.Close();
        GameObject.Find("Main Camera").GetComponent<BasecampObjects>().basecampFunctions[2]();
        Game.Frames(5);
        Assert.Equal("", Game.Text("MyRankText"));
    }

    [Fact]
    public void ACloudSaveLoadsBackAfterPlayerDataChanged()
    {
        Game.Start();
        PlayerData.userId = "bob";
        PlayerData.money = 1234;
        PlayerData.cristal = 56;
        PlayerData.drilLevel = 7;
        PlayerData.unlockChapter = 2;
        PlayerData.currentCostumeId = 3;
        PlayerData.isCostumeUnlocked[3] = "br";
        PlayerData.relicList.Add("2/1");
        Game.Do("press System SaveCloud");
        Game.Frames(2);

        // Every saved field is changed after the save, so the asserts can only pass if the load
        // restores them.
        PlayerData.money = 0;
        PlayerData.cristal = 0;
        PlayerData.drilLevel = 1;
        PlayerData.unlockChapter = 0;
        PlayerData.currentCostumeId = 0;
        PlayerData.isCostumeUnlocked[3] = "";
        PlayerData.relicList.Clear();
        Game.Do("press System LoadFromCloud");
        Game.Frames(2);
        Assert.Equal(1234UL, (ulong)PlayerData.money);
        Assert.Equal(56, (int)PlayerData.cristal);
        Assert.Equal(7, (int)PlayerData.drilLevel);
        Assert.Equal(2, (int)PlayerData.unlockChapter);
        Assert.Equal(3, (int)PlayerData.currentCostumeId);
        Assert.Equal("br", (string)PlayerData.isCostumeUnlocked[3]);
        Assert.Equal("2/1", (string)Assert.Single(PlayerData.relicList));
    }

    [Fact]
    public void ANewDayRefillsTheAdRelicsOnce()
    {
        Game.Start();
        PlayerData.rewardRelicCount = 0;
        // An old date makes GetDate see a new day: the ad relic count goes back to 5 and today's
        // date is stored as a yyyyMMdd number.
        PlayerData.currentDate = 20200101;
        OnlineManager.instance.GetDate();
        Game.Frames(2);
        Assert.Equal(5, (short)PlayerData.rewardRelicCount);
        Assert.Equal(int.Parse(DateTime.Now.ToString("yyyyMMdd")), (int)PlayerData.currentDate);

        PlayerData.rewardRelicCount = 2;
        // A second check on the same day leaves the count as it is.
        OnlineManager.instance.GetDate();
        Game.Frames(2);
        Assert.Equal(2, (short)PlayerData.rewardRelicCount);
    }
}
