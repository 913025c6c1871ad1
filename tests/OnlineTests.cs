/*
 * Tests for the online features against a local ScoreboardServer started per test on a free
 * loopback port with a master key. PutBin, Fetch and GetBin reach the server directly over
 * HttpClient to prepare or inspect the bin and the score board. The components under test
 * (ScoreToInternet, ScoreboardFetcher, MenuPlayerInput, GMScoreboard and GMScoreboardReader) work
 * asynchronously, so the tests wait with Host.RunUntil before asserting. Dispose stops the server
 * before the base cleanup.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Scoreboards;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The online jobs against the replacement server, started on a free loopback port.
/// </summary>
public class OnlineTests : SceneTest
{
    readonly ScoreboardServer server;
    readonly HttpClient client = new HttpClient();
    /// <summary>
    /// Bin path used by every direct read and write of the server's bin.
    /// </summary>
    const string Bin = "/v3/b/YOUR_BIN_ID";

    public OnlineTests()
    {
        server = Serve("YOUR_MASTER_KEY");
    }

    static ScoreboardServer Serve(string key)
    {
        ScoreboardServer started = new ScoreboardServer(FreePort(), key);
        started.Start();
        return started;
    }

    /// <summary>
    /// Binding to port 0 lets the system pick a free port, which is read and released. The same
    /// helper gives addresses where nothing listens.
    /// </summary>
    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    void PutBin(ScoreboardServer target, string json, string key = "YOUR_MASTER_KEY")
    {
        HttpRequestMessage put = new HttpRequestMessage(HttpMethod.Put, target.Address + Bin) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
        put.Headers.Add("X-Master-Key", key);
        // EnsureSuccessStatusCode throws on a non-success reply, so failed setup stops the test.
        client.Send(put).EnsureSuccessStatusCode();
    }

    string Fetch(string url)
    {
        // Sends synchronously and returns the body whatever the status.
        return new StreamReader(client.Send(new HttpRequestMessage(HttpMethod.Get, url)).Content.ReadAsStream()).ReadToEnd();
    }

    SerializableHighScore GetBin(ScoreboardServer target)
    {
        return JsonUtility.FromJson<SerializableHighScore>(Fetch(target.Address + Bin + "?meta=false"));
    }

    ScoreToInternet Uploader(ScoreboardServer target)
    {
        GameObject go = Make("Upload", typeof(ScoreToInternet));
        Get<ScoreToInternet>(go).jsonBinAddress = target.Address;
        // With maxEntries = 2 the uploaded table is cut to two rows.
        Get<ScoreToInternet>(go).maxEntries = 2;
        go.SetActive(true);
        return Get<ScoreToInternet>(go);
    }

    [Fact]
    public void UpdateLeaderBoardAddsInTimeOrderKeepsMaxEntriesAndReturnsToStart()
    {
        PutBin(server, "{\"entries\":[{\"player\":\"ANNA\",\"time\":10},{\"player\":\"CARL\",\"time\":30}]}");
        ScoreToInternet uploader = Uploader(server);
        // The bin holds ANNA 10 and CARL 30. BOB at 20 sorts between them, and the limit of two
        // drops CARL.
        uploader.UpdateLeaderBoard(20, "BOB....");

        Assert.True(Host.RunUntil(() => loads.Count > 0));
        Assert.Equal(new[] { "Start Screen" }, loads);
        List<Entry> entries = GetBin(server).entries;
        Assert.Equal(new[] { "ANNA", "BOB...." }, entries.ConvertAll(e => e.player));
        Assert.Equal(20f, entries[1].time);

        // After the bin is emptied, PushToInternet writes the uploader's two entries again.
        PutBin(server, "{\"entries\":[]}");
        uploader.PushToInternet();
        Assert.True(Host.RunUntil(() => GetBin(server).entries.Count == 2));
    }

    [Fact]
    public void UpdateLeaderBoardWithAWrongKeyLeavesTheBinAndStillReturnsToStart()
    {
        using ScoreboardServer other = Serve("ANOTHER_KEY");
        PutBin(other, "{\"entries\":[{\"player\":\"ANNA\",\"time\":10}]}", "ANOTHER_KEY");
        Uploader(other).UpdateLeaderBoard(5, "BOB....");

        Assert.True(Host.RunUntil(() => loads.Count > 0));
        Assert.Equal("Start Screen", loads[0]);
        Assert.Equal(new[] { "ANNA" }, GetBin(other).entries.ConvertAll(e => e.player));
    }

    [Fact]
    public void UpdateLeaderBoardUploadsNothingWhenTheFetchFailsAndReturnsToStart()
    {
        // No bin was put, so the fetch fails. The bin still answers 404 afterwards, showing
        // nothing was uploaded.
        Uploader(server).UpdateLeaderBoard(7, "EVE....");
        Assert.True(Host.RunUntil(() => loads.Count > 0));
        Assert.Equal("Start Screen", loads[0]);
        Host.Frames(5);
        Assert.Equal(HttpStatusCode.NotFound, client.Send(new HttpRequestMessage(HttpMethod.Get, server.Address + Bin)).StatusCode);
    }

    ScoreboardFetcher Fetcher(string address, bool online)
    {
        GameObject go = Make("Leaderboard", typeof(TextMeshProUGUI), typeof(ScoreboardFetcher));
        ScoreboardFetcher fetcher = Get<ScoreboardFetcher>(go);
        fetcher.tmPro = Get<TextMeshProUGUI>(go);
        fetcher.globalSettings = ScriptableObject.CreateInstance<GlobalSettings>();
        fetcher.globalSettings.onlineHighScoreActive = online;
        fetcher.jsonBinAddress = address;
        go.SetActive(true);
        return fetcher;
    }

    [Fact]
    public void FetcherShowsTheBinAndRefreshesEveryTwentySeconds()
    {
        PutBin(server, "{\"entries\":[{\"player\":\"NAME\",\"time\":83.5}]}");
        ScoreboardFetcher fetcher = Fetcher(server.Address, true);
        Host.Frame();
        // Right after the first frame the request is still open; httpClientDisposed turns true
        // once the text is shown.
        Assert.False(fetcher.httpClientDisposed);

        Assert.True(Host.RunUntil(() => fetcher.tmPro.text != ""));
        // 83.5 s is shown as 01:23:500 after the rank marker.
        Assert.Equal(">> 1 <<< 01:23:500   NAME\n", fetcher.tmPro.text);
        Assert.True(fetcher.httpClientDisposed);

        PutBin(server, "{\"entries\":[{\"player\":\"NAME\",\"time\":83.5},{\"player\":\"ZED\",\"time\":3725.25}]}");
        // Nineteen seconds are not enough for a refresh; the next one brings ZED in.
        Host.RunSeconds(19);
        Assert.DoesNotContain("ZED", fetcher.tmPro.text);
        Assert.True(Host.RunUntil(() => fetcher.tmPro.text.Contains("ZED")));
        // 3725.25 s is 62 min 5.25 s, shown as 02:05:250, so the minutes wrap at 60.
        Assert.EndsWith(">> 2 <<< 02:05:250   ZED\n", fetcher.tmPro.text);
    }

    [Fact]
    public void FetcherShowsTheOfflineTextWhenUnreachableAndTheNoticeWhenOnlineIsOff()
    {
        // Nothing listens at the fresh port, so the fetch fails, the client is still disposed, and
        // the offline text is shown.
        ScoreboardFetcher offline = Fetcher("http://127.0.0.1:" + FreePort(), true);
        Host.Frame();
        Assert.True(Host.RunUntil(() => offline.httpClientDisposed));
        Assert.Equal("\n\n\n\n\n\n\n\n     ka Internet Brudi ?", offline.tmPro.text);

        // With online scores off, a centred notice is shown instead of a fetch.
        ScoreboardFetcher notice = Fetcher(server.Address, false);
        Host.Frame();
        Assert.StartsWith("Download Windows or", notice.tmPro.text);
        Assert.Equal(HorizontalAlignmentOptions.Center, notice.tmPro.horizontalAlignment);
    }

    [Fact]
    public void MenuLoadsLevel1OnceWithBothButtonsAndNotWhileAFetchIsOpen()
    {
        ScoreboardFetcher fetcher = Fetcher(server.Address, false);
        GameObject menu = Make("Menu", typeof(MenuPlayerInput));
        Get<MenuPlayerInput>(menu).inputActionAsset = actions;
        Get<MenuPlayerInput>(menu).scoreboardFetcher = fetcher;
        menu.SetActive(true);
        // Both objects survive the scene load so the test can keep reading them.
        Object.DontDestroyOnLoad(menu);
        Object.DontDestroyOnLoad(fetcher);

        // Jump alone loads nothing.
        actions["Jump Action"].Press();
        Host.Frames(3);
        Assert.Empty(loads);

        actions["Shoot"].Press();
        // With both buttons held, an open fetch still blocks the load.
        fetcher.httpClientDisposed = false;
        Host.Frames(3);
        Assert.Empty(loads);

        fetcher.httpClientDisposed = true;
        Host.Frames(5);
        // Once the fetch is closed, Level1 loads exactly once though both buttons stay held.
        Assert.Equal(new[] { "Level1" }, loads);
    }

    [Fact]
    public void GMScoreboardPostsTheScoreTimesThousandAndLoadsStartAfterFourSeconds()
    {
        GameObject go = Make("GM", typeof(GMScoreboard));
        GMScoreboard board = Get<GMScoreboard>(go);
        board.gMScoreBoardID = "board1";
        board.gMScoreBoardAddress = server.Address;
        go.SetActive(true);

        // 12.3456 s × 1000 is 12345.6, posted as "12345", so the fraction is cut off, not rounded.
        board.SetScoreEntry("BOB....", 12.3456f);
        Assert.True(Host.RunUntil(() => Host.Log.Contains("SetScoreEntry executed eigentlich")));
        string scores = Fetch(server.Address + "/api/get-scores/?tagid=board1&num=5");
        Assert.Contains("\"player\":\"BOB....\"", scores);
        Assert.Contains("\"score\":\"12345\"", scores);

        // Start Screen loads between 3.8 and 4.2 seconds after the post is logged.
        Host.RunSeconds(3.8f);
        Assert.Empty(loads);
        Host.RunSeconds(0.4f);
        Assert.Equal(new[] { "Start Screen" }, loads);
    }

    [Fact]
    public void GMScoreboardReaderShowsTheBestScoresAfterItsPoll()
    {
        Fetch(server.Address + "/api/set-score/?tagid=board1&player=ANNA&score=12345");
        Fetch(server.Address + "/api/set-score/?tagid=board1&player=BOB&score=9000");
        Fetch(server.Address + "/api/set-score/?tagid=board1&player=CARL&score=20000");
        GameObject go = Make("GM Reader", typeof(TextMeshProUGUI), typeof(GMScoreboardReader));
        GMScoreboardReader reader = Get<GMScoreboardReader>(go);
        reader.gMScoreBoardID = "board1";
        // The reader first polls a port where nothing listens.
        reader.gMScoreBoardAddress = "http://127.0.0.1:" + FreePort();
        reader.numberOfScores = 2;
        reader.tmPro = Get<TextMeshProUGUI>(go);
        go.SetActive(true);

        Host.RunSeconds(4);
        Assert.True(Host.RunUntil(() => Host.Log.Exists(line => line.Contains("HttpRequestException"))));
        Host.Frames(5);
        // The failed request is logged as an HttpRequestException, and no NullReferenceException
        // follows in the next frames.
        Assert.DoesNotContain(Host.Log, line => line.Contains("NullReferenceException"));
        reader.gMScoreBoardAddress = server.Address;
        // After switching to the server, 3.5 s pass with the text still empty before the next poll
        // fills it.
        Host.RunSeconds(3.5f);
        Assert.Equal("", reader.tmPro.text);
        Assert.True(Host.RunUntil(() => reader.tmPro.text != ""));
        // Lowest scores come first, shown as seconds (9000 gives 9.000), and numberOfScores = 2
        // drops CARL.
        Assert.Equal("1: BOB - 9.000 seconds\n2: ANNA - 12.345 seconds\n", reader.tmPro.text);
    }

    public override void Dispose()
    {
        // The server is stopped before the base cleanup runs.
        server.Dispose();
        base.Dispose();
    }
}
