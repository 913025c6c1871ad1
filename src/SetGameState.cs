using UnityEngine;

public class SetGameState : MonoBehaviour
{
    public bool setsGameStateInStartFunktion = true;
    public GameState.State newState;


    // Start is called before the first frame update
    void Start()
    {
        if (setsGameStateInStartFunktion)
        {
            // Broadcasts once on scene start so that subscribers learn which state the new scene
            // is in.
            Broadcaster.BroadcastUpdatedGameState(newState);
        }
    }


}
