/*
 * Keeps a local list of ride times and names. AddEntry appends an entry without ordering it.
 * SortEntries orders the list by ascending ride time, so the fastest ride comes first, and then
 * cuts the list down to its first twenty entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class HighScoreS0 : ScriptableObject
{
    public List<ScoreEntry> scoreEntryList = new List<ScoreEntry>();

    public void AddEntry(float rideTimeInSeconds, String name)
    {
        scoreEntryList.Add(new ScoreEntry(rideTimeInSeconds, name));
    }

    public void SortEntries()
    {
        scoreEntryList.Sort(CompareScoreEntriesByTimeSpan);
        int i = scoreEntryList.Count;
        if (scoreEntryList.Count > 20)
        {
            // Removes entries from the end backwards, so the indices still to visit stay valid;
            // e.g. with 23 entries it removes indices 22, 21 and 20.
            for (int j = i - 1; j > 19; j--)
            {
                scoreEntryList.RemoveAt(j);
            }
        }
    }

    int CompareScoreEntriesByTimeSpan(ScoreEntry entryX, ScoreEntry entryY)
    {
        return entryX.rideTimeInFloatSeconds.CompareTo(entryY.rideTimeInFloatSeconds);
    }
}
