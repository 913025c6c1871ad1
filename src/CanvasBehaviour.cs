/*
 * Shows this object's Canvas only while the broadcast game state is SHOW_HIGHSCORE and hides it
 * for every other state, subscribing to the broadcaster on enable and unsubscribing on destroy.
 */
using UnityEngine;

public class CanvasBehaviour : MonoBehaviour
{
    public bool enablesCanvasOnShowHighScoreState = true;


    private void OnEnable()
    {
        // The check keeps a repeated enable from adding the same handler twice.
        if (!Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdate))
        {

            Broadcaster.UpdateGameStates += OnGameStateUpdate;
        }
    }

    private void OnGameStateUpdate(GameState.State state)

    {

        // With the flag off, the canvas is left untouched for every state.
        if (this.enablesCanvasOnShowHighScoreState)
        {
            if (state == GameState.State.SHOW_HIGHSCORE)
            {
                GetComponent<Canvas>().enabled = true;
            }
            else
            {
                GetComponent<Canvas>().enabled = false;

            }
        }

    }

    private void OnDestroy()
    {
        if (Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdate))
        {
            Broadcaster.UpdateGameStates -= OnGameStateUpdate;
        }
    }


}
