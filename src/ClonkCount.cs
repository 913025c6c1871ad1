using UnityEngine;

/// <summary>
/// Running hit total, reset to 0 at Start and read by the HUD each frame.
/// </summary>
public class ClonkCount : MonoBehaviour

{
    public int globalClonkCount;

    // Start is called before the first frame update
    void Start()
    {

        globalClonkCount = 0;

    }

    // Update is called once per frame
    void Update()

    {

    }
}
