using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

/// <summary>
/// Runs the ride timer and shows it as minutes:seconds:milliseconds in red while running.
/// </summary>
public class StopWatch : MonoBehaviour
{
    TextMeshProUGUI tmPro;
    public float rideTimeInFloatSeconds;
    float minutes;
    float seconds;
    float millisecs;

    [HideInInspector]
    public bool timerRunning;
    public LetterFlasher letterFlasher;

    [HideInInspector]
    public TimeSpan raceTimeInTimeSpan;
    public InputActionAsset inputActionAsset;
    InputAction jumpAction;
    [HideInInspector]
    public bool canStartStopwatch;
    public CharacterMovement characterMovement;

    public float timeBonusFromDildoing = 1f;
    private void OnEnable()
    {
        // The check keeps a re-enable from subscribing twice, which would call EndStopWatch twice
        // per broadcast.
        if (!Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdated)) {Broadcaster.UpdateGameStates += OnGameStateUpdated;}

        inputActionAsset.FindActionMap("my action map").Enable();



    }

    void OnDestroy()
    {
        Broadcaster.UpdateGameStates -= OnGameStateUpdated;
    }

    // Start is called before the first frame update
    void Start()
    {
        rideTimeInFloatSeconds = 0;
        tmPro = GetComponent<TextMeshProUGUI>();
        letterFlasher.SetIsFlashing(true);

    }

    // Update is called once per frame
    void Update()
    {
        if (timerRunning)
        {
            rideTimeInFloatSeconds += Time.deltaTime;
            // Milliseconds are zero-padded, so 61.05 s shows as "1:1:050".
            raceTimeInTimeSpan = TimeSpan.FromSeconds(rideTimeInFloatSeconds);

            minutes = raceTimeInTimeSpan.Minutes;
            seconds = raceTimeInTimeSpan.Seconds;
            millisecs = raceTimeInTimeSpan.Milliseconds;
            tmPro.text = minutes.ToString() + ":" + seconds.ToString() + ":" + millisecs.ToString("000");
        }

    }
    public void StartStopWatch()
    {
        tmPro.color = Color.red;
        timerRunning=true;
    }
    void EndStopWatch()
    {
        timerRunning = false;
        canStartStopwatch = false;
        tmPro.color = letterFlasher.flashyColor;
    }

    public void SubtractTimeBonus()
    {
        // After the finish the time is final, so late hits give no bonus. Before that, the time can
        // go below zero if bonuses come before enough time has run; TimeSpan then gives negative
        // parts.
        if (canStartStopwatch)
        {
            rideTimeInFloatSeconds -= timeBonusFromDildoing;
        }
        Debug.Log("substract TimeBonus");
    }

    void OnGameStateUpdated(GameState.State _gs)
    { 
        // Any state other than LEVEL1, including finish braking, stops the timer.
        if(!_gs.Equals(GameState.State.LEVEL1))
        {
            EndStopWatch();
        }
    }

}
