/*
 * Pairs a ride time in seconds with a name; both are set once by the constructor.
 */
using UnityEngine;

public class ScoreEntry
{
    public float rideTimeInFloatSeconds;
    public string name;

    public ScoreEntry(float rideTimeInFloatSeconds, string name)
    {
        this.rideTimeInFloatSeconds = rideTimeInFloatSeconds;
        this.name = name;
    }
}
