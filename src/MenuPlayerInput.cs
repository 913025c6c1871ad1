/*
 * Loads "Level1" when Jump Action and Shoot are held together, but only once scoreboardFetcher
 * reports its HTTP client disposed; otherwise it logs instead. isLoadSceneTriggered keeps the load
 * from being requested again.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class MenuPlayerInput : MonoBehaviour
{
    public InputActionAsset inputActionAsset;

    bool isButton1Pressed = false;
    bool isButton2Pressed = false;
    bool isLoadSceneTriggered = false;

    public ScoreboardFetcher scoreboardFetcher;



    InputAction buttonLeft;
    InputAction buttonRight;

    private void OnEnable()  //onEnable muss hier sein damit das Reference to Scriptable Input Asset auch wirklich zugewiesen und verwendet wird
    {
        inputActionAsset.FindActionMap("my action map").Enable();
        // The two actions are looked up by name, so renaming them in the asset breaks this lookup.
        buttonLeft = inputActionAsset.FindActionMap("my action map").FindAction("Jump Action");
        buttonRight = inputActionAsset.FindActionMap("my action map").FindAction("Shoot");
    }

    void Update()
    {
        // IsPressed polls both buttons in the same frame, so they must be held together.
        if(isLoadSceneTriggered == false && buttonLeft.IsPressed() && buttonRight.IsPressed())
        {
            if (scoreboardFetcher.httpClientDisposed)
            {
                SceneManager.LoadScene("Level1");
                isLoadSceneTriggered = true;
            }

            else
            {
                // Logs every frame for as long as both buttons stay held and the client is open.
                Debug.Log("httpClient is open");
            }
            
            
        }
    }
}
