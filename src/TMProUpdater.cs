using UnityEngine;

/// <summary>
/// Holds a scoreboard reader reference; Start does nothing with it.
/// </summary>
public class TMProUpdater : MonoBehaviour
{
	public GMScoreboardReader gMScoreboardReader;
	GMScoreboardReader.DeserializedGMResponse scoreboard;
    // Start is called before the first frame update
    void Start()
    {
        
		}
}
