using UnityEngine;

/// <summary>
/// Empty MonoBehaviour with no behaviour yet.
/// </summary>
public class GameStateExecuter : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
