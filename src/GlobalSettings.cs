using UnityEngine;


[CreateAssetMenu(fileName = "GlobalSettings", menuName = "Scriptable Objects/GlobalSettings")]
public class GlobalSettings : ScriptableObject
{
    /// <summary>
    /// Global switches shared through this asset wherever it is referenced.
    /// </summary>
    public bool onlineHighScoreActive = true;

    public bool reducedVolumeAfterIdle = false;
    // all scriptable game information which will be used all over the game


}
