/*
 * Returns to the Start Screen scene after afterInactiveSeconds without input, but only while the
 * last broadcast game state is LEVEL1. Performed events of the Scroll Letter and Confirm Letter
 * actions reset the idle counter. A broadcaster subscription keeps the local copy of the state
 * current. Both kinds of subscription are made in OnEnable and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;


public class ResetGameOnNoPlayerAction : MonoBehaviour
{
    public InputActionAsset inputActionAsset;
    public float afterInactiveSeconds = 15;
    float counter;
    /// <summary>
    /// Starts as LEVEL1, so the timer runs even before any state has been broadcast.
    /// </summary>
    GameState.State gs = GameState.State.LEVEL1;

    void Awake()
    {
        var myActionMap = inputActionAsset.FindActionMap("my action map");

        myActionMap.Enable();
    }

    void OnEnable()
    {
        inputActionAsset.FindActionMap("my action map").FindAction("Scroll Letter").performed += OnAnyInput;
        inputActionAsset.FindActionMap("my action map").FindAction("Confirm Letter").performed += OnAnyInput;

        if (Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdate) == false)
        {
            Broadcaster.UpdateGameStates += OnGameStateUpdate;
        }
    }
    public void OnGameStateUpdate(GameState.State state)
    {
        gs = state;
    }
    // Update is called once per frame
    void Update()
    {
        if (gs == GameState.State.LEVEL1)
        {
            // E.g. with 15 seconds and no input, the counter grows until it reaches 15, and the
            // next frame requests the scene load.
            if (counter < afterInactiveSeconds)
            {
                counter += Time.deltaTime;
            }
            else
            {
                Debug.Log(this.gameObject + " back to start screen");
                SceneManager.LoadScene("Start Screen");
            }
        }
    }

    void OnAnyInput(InputAction.CallbackContext context)
    {
        counter = 0;
    }

    void OnDestroy()
    {
        inputActionAsset.FindActionMap("my action map").FindAction("Scroll Letter").performed -= OnAnyInput;
        inputActionAsset.FindActionMap("my action map").FindAction("Confirm Letter").performed -= OnAnyInput;
        if (Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdate))
        {
            Broadcaster.UpdateGameStates -= OnGameStateUpdate;
        }
    }
}
