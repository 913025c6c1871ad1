/*
 * Shows the overlay image only while the broadcast game state is SHOW_HIGHSCORE and hides it for
 * every other state. The handler is attached in OnEnable and removed in OnDisable and OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrayLayerBehaviour : MonoBehaviour
{

    public Image image;
    public GameState gs;

    private void OnEnable()
    {
        if (!Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdated))
        {
            Broadcaster.UpdateGameStates += OnGameStateUpdated;
        }
    }

    /// <summary>
    /// The parameter hides the gs field; with no image assigned, each state change is simply
    /// ignored.
    /// </summary>
    public void OnGameStateUpdated(GameState.State gs)
    {
        if (gs == GameState.State.SHOW_HIGHSCORE)
        {
            if(image != null) { image.enabled = true; }
        }
        else
        {
            if (image != null) { image.enabled = false; }
        }
    }

    private void OnDisable()
    {
        if (Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdated))
        {
            Broadcaster.UpdateGameStates -= OnGameStateUpdated;
        }
    }

    private void OnDestroy()
    {
        if (Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdated))
        {
            Broadcaster.UpdateGameStates -= OnGameStateUpdated;
        }
    }
}
