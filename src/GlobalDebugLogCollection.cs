/*
 * ScriptableObject asset type with a static helper that writes a fixed message to the Unity
 * console.
 */
using UnityEngine;



[CreateAssetMenu(fileName = "GlobalDebugLogCollection", menuName = "Robin/GlobalDebugLogCollection", order = 1)]
public class GlobalDebugLogCollection : ScriptableObject
{
    //use case: {GlobalDebugLogCollection.DebugLogSomething();} in void Update()
    public static void DebugLogSomething()
    {
        Debug.Log("something");
    }
}
