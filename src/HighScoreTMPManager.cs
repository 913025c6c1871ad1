/*
 * On enable, converts each entry's ride time to a readable string, then writes a numbered list
 * into the text, capped at displayedEntriesCount. MakeRaceTimeReadable has to run before
 * UpdateTextInTMP, because readableTimeList is read at the same index as scoreEntryList.
 */
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine;

public class HighScoreTMPManager : MonoBehaviour
{
    public TextMeshProUGUI textMeshProUGUI;
    /// <summary>
    /// With 30 entries and the default 28, ranks 29 and 30 are left out of the text.
    /// </summary>
    public int displayedEntriesCount = 28;
    public HighScoreS0 highScore;

    List<TimeSpan> timeSpanList = new List<TimeSpan>();
    List<String> readableTimeList = new List<string>();

    void Start()
    {      
    }

    void OnEnable()
    {
        MakeRaceTimeReadable();
        UpdateTextInTMP();
    }

    public void MakeRaceTimeReadable()
    {
        // Cleared first so repeated calls do not append to the previous results.
        timeSpanList.Clear();
        readableTimeList.Clear();
        for (int i =0; i< highScore.scoreEntryList.Count; i++)
        {
            timeSpanList.Add(TimeSpan.FromSeconds(highScore.scoreEntryList[i].rideTimeInFloatSeconds));
        }

        for (int i=0; i< timeSpanList.Count; i++)
        {
            // Only milliseconds are zero-padded. For example, 65.042 s shows as "1:5:042". Hours are
            // dropped.
            readableTimeList.Add(timeSpanList[i].Minutes.ToString() + ":" + timeSpanList[i].Seconds.ToString() + ":" + timeSpanList[i].Milliseconds.ToString("000"));
        }
    }

    public void UpdateTextInTMP()
    {
        textMeshProUGUI.text = "";
        for (int i = 0; i < highScore.scoreEntryList.Count; i++)
        {
            if(i < displayedEntriesCount)
            {
                // An entry named "ABCDEFG" at 65.042 s in first place gives "1:
                // ABCDEFG........1:5:042 ".
                textMeshProUGUI.text += (i + 1).ToString() + ": " + highScore.scoreEntryList[i].name.ToString() + "........" + readableTimeList[i] + " \n";
            }
        }
    }
}
