/*
 * Reloads the Level1 scene when the Scroll Letter and Confirm Letter actions are held together for
 * longer than pressTimeBeforeReset seconds.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;


public class ResetGameOnHoldButtonsPressed : MonoBehaviour
{
    public InputActionAsset inputActionAsset;
    public float pressTimeBeforeReset;
    float resetCounter;

    InputAction confirmLetterInputAction;
    InputAction scrollLetterInputAction;

    /// <summary>
    /// Awake runs before OnEnable, so the map is already enabled when the actions are looked up
    /// there and polled in Update.
    /// </summary>
    void Awake()
    {
        var myActionMap = inputActionAsset.FindActionMap("my action map");
        myActionMap.Enable();


    }

    void OnEnable()
    {
        scrollLetterInputAction = inputActionAsset.FindActionMap("my action map").FindAction("Scroll Letter");
        confirmLetterInputAction = inputActionAsset.FindActionMap("my action map").FindAction("Confirm Letter");

    }
    // Update is called once per frame
    void Update()
    {
        // Releasing either button sets the hold time back to 0, so both must be held without a
        // break for the whole period.
        if (scrollLetterInputAction.IsPressed() && confirmLetterInputAction.IsPressed())
        {
            resetCounter += Time.deltaTime;
            Debug.Log("resetCounter=" + resetCounter);
            if (resetCounter > pressTimeBeforeReset)
            {
                SceneManager.LoadScene("Level1");
            }
        }
        else
        {
            resetCounter = 0;
        }
    }

    void OnDestroy()
    {

    }
}
