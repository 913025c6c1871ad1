/*
 * Tests for the high-score table: sorting and trimming the list, saving it to disk and reading it
 * back, and printing it into a TextMeshPro text. HighScoreS0 is a ScriptableObject made per test,
 * so no state is shared. The saver and loader share one HighScoreFileSaver, whose highScore and
 * fileName pick the table and the file.
 */
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

public class HighScoreTests : SceneTest
{
    [Fact]
    public void SortEntriesKeepsTheBestTwentyFastestFirst()
    {
        HighScoreS0 highScore = ScriptableObject.CreateInstance<HighScoreS0>();
        // Added from 22 down to 1. Sorting puts the lowest time first and drops P21 and P22 to
        // keep twenty.
        for (int i = 22; i > 0; i--) { highScore.AddEntry(i, "P" + i); }
        highScore.SortEntries();
        Assert.Equal(20, highScore.scoreEntryList.Count);
        Assert.Equal("P1", highScore.scoreEntryList[0].name);
        Assert.Equal("P20", highScore.scoreEntryList[19].name);
    }

    /// <summary>
    /// Results are read right after activation, so loading happens when the loader is enabled.
    /// </summary>
    HighScoreFromFileLoader Loader(HighScoreFileSaver saver, HighScoreS0 into)
    {
        GameObject go = Make("Loader", typeof(HighScoreFromFileLoader));
        Get<HighScoreFromFileLoader>(go).fileSaver = saver;
        Get<HighScoreFromFileLoader>(go).highScore = into;
        go.SetActive(true);
        return Get<HighScoreFromFileLoader>(go);
    }

    [Fact]
    public void SavedTableIsReadBackAtAwakeAndAMissingFileLeavesTheList()
    {
        HighScoreS0 saved = ScriptableObject.CreateInstance<HighScoreS0>();
        saved.AddEntry(65.5f, "ANNA...");
        saved.AddEntry(12.25f, "BOB....");
        GameObject go = Make("Saver", typeof(HighScoreFileSaver));
        HighScoreFileSaver saver = Get<HighScoreFileSaver>(go);
        saver.highScore = saved;
        saver.fileName = "highscore.json";
        go.SetActive(true);
        saver.SaveHighScoreToHarddisk();
        // The file lands in persistentDataPath joined with a backslash.
        Assert.True(File.Exists(Application.persistentDataPath + "\\highscore.json"));

        HighScoreS0 loaded = ScriptableObject.CreateInstance<HighScoreS0>();
        loaded.AddEntry(1, "OLD....");
        Loader(saver, loaded);
        // The saved entries replace the OLD one and keep their saved order.
        Assert.Equal(new[] { "ANNA...", "BOB...." }, loaded.scoreEntryList.ConvertAll(e => e.name));
        Assert.Equal(12.25f, loaded.scoreEntryList[1].rideTimeInFloatSeconds);

        // A missing file leaves the two entries already loaded.
        saver.fileName = "missing.json";
        Loader(saver, loaded);
        Assert.Equal(2, loaded.scoreEntryList.Count);
    }

    [Fact]
    public void TableShowsNumberedLinesUpToTheDisplayedCount()
    {
        HighScoreS0 highScore = ScriptableObject.CreateInstance<HighScoreS0>();
        highScore.AddEntry(12.25f, "BOB....");
        highScore.AddEntry(65.5f, "ANNA...");
        highScore.AddEntry(70, "CARL...");
        GameObject go = Make("Table", typeof(TextMeshProUGUI), typeof(HighScoreTMPManager));
        HighScoreTMPManager table = Get<HighScoreTMPManager>(go);
        table.textMeshProUGUI = Get<TextMeshProUGUI>(go);
        table.highScore = highScore;
        table.displayedEntriesCount = 2;
        go.SetActive(true);
        // Names are padded with dots to 15 characters ("BOB...." gives BOB plus 12 dots). Times
        // are minutes:seconds:milliseconds without zero padding: 65.5 gives 1:5:500. CARL is cut
        // off by displayedEntriesCount = 2.
        Assert.Equal("1: BOB" + new string('.', 12) + "0:12:250 \n2: ANNA" + new string('.', 11) + "1:5:500 \n", table.textMeshProUGUI.text);
    }
}
