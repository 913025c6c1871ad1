/*
 * Runs a seven-slot name entry: Scroll Letter cycles the current slot through "." and A to Z, and
 * Confirm Letter locks it in and moves the flashing highlight to the next slot. Input is ignored
 * until Broadcaster reports TYPE_IN_NAME, which reveals the canvas and starts flashing slot 0.
 * Characters are kept in the text meshes and in gs.letters, which seeds the meshes in Start.
 * Confirming the seventh slot joins the seven texts into a name and passes it with the stopwatch
 * time to the high score list, the disk file, the GM scoreboard, and either the online leaderboard
 * or a Start Screen reload.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class EntryTextEditor : MonoBehaviour
{
    /// <summary>
    /// Slots 0 to 6 in display order; the index matches letterNumber and gs.letters, and both input
    /// handlers pick the mesh by that index.
    /// </summary>
    public TextMeshProUGUI textMesh0, textMesh1, textMesh2, textMesh3, textMesh4, textMesh5, textMesh6;
    public InputActionAsset inputActionAsset;
    public ClonkScoreForHUD clonkScoreForHUD;
    /// <summary>
    /// Index of the slot being edited, from 0 to 6; OnConfirmLetter advances it by one per confirm
    /// and sets it back to 0 after the seventh.
    /// </summary>
    private int letterNumber = 0;
    public HighScoreS0 highScore;
    public HighScoreFileSaver highScoreFileSaver;
    public HighScoreTMPManager highScoreTMPManager;
    public SerializableHighScore serializableHighScore;
    public AudioSource scrollAudioSource;
    public AudioSource confirmLetterAudioSource;
    public AudioSource confirmNameAudioSource;
    public Canvas entryTextCanvas;
    public GameState gs;
    /// <summary>
    /// Set true only by the TYPE_IN_NAME state and false again once a name is submitted, so both
    /// input handlers do nothing outside that window.
    /// </summary>
    private bool acceptsUserInput = false;
    public StopWatch stopWatch;
    public bool setScoreInGmScoreboard = false;  //writes score entry in GmScoreboard object if checked, needs reference to GmScoreboard
    public GMScoreboard gmScoreboard;
    public GlobalSettings globalSettings;
    public ScoreToInternet scoreToInternet;



    /// <summary>
    /// Scratch value shared by the three switches in ScrollLetter: read from the slot, advanced one
    /// step, then written back.
    /// </summary>
    private string newLetter = ".";

    /// <summary>
    /// When false, the submitted name is neither added to highScore nor sorted; the disk save and
    /// the other outputs are gated separately.
    /// </summary>
    public bool AddsAndSortsEntries = true;
    public bool storesHighScoreToHarddrive = true;
    public bool updatesHighScoreTMP = true;



    /// <summary>
    /// Reacts only to TYPE_IN_NAME; any other state leaves input, canvas and flashing unchanged,
    /// and turning input off is done by the submission branch of OnConfirmLetter.
    /// </summary>
    private void OnGameStateUpdated(GameState.State _gs)
    {
        if (_gs == GameState.State.TYPE_IN_NAME)
        {
            acceptsUserInput = true;
            entryTextCanvas.enabled = true;
            textMesh0.GetComponent<LetterFlasher>().SetIsFlashing(true);
        }
    }

    private void Awake()
    {
        // The map has to be enabled for the performed callbacks attached in OnEnable to fire.
        inputActionAsset.FindActionMap("my action map").Enable();
    }

    private void OnEnable()
    {
        inputActionAsset.FindActionMap("my action map").FindAction("Scroll Letter").performed += OnScrollLetter;
        inputActionAsset.FindActionMap("my action map").FindAction("Confirm Letter").performed += OnConfirmLetter;

        // Attaches the state handler only when the check reports it is not yet attached.
        if (!Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdated))
        {
            Broadcaster.UpdateGameStates += OnGameStateUpdated;
        }
    }
    

    // Start is called before the first frame update
    void Start()
    {
        // Seeds each slot from gs.letters; a character outside "." and A to Z matches no case in
        // ScrollLetter, so that slot never advances.
        textMesh0.text = gs.letters[0].ToString();   
        textMesh1.text = gs.letters[1].ToString();   
        textMesh2.text = gs.letters[2].ToString();   
        textMesh3.text = gs.letters[3].ToString();   
        textMesh4.text = gs.letters[4].ToString();   
        textMesh5.text = gs.letters[5].ToString();   
        textMesh6.text = gs.letters[6].ToString();   

        entryTextCanvas.enabled = false;
    }

    private void OnScrollLetter(InputAction.CallbackContext context)
    {
        if (acceptsUserInput)
        {
            ScrollLetter(letterNumber);
        }
    }

    /// <summary>
    /// Advances one slot by one step: reads its text, maps it to the next value of the cycle, then
    /// writes the result to the mesh and to gs.letters. The parameter hides the field of the same
    /// name. An index outside 0 to 6 writes nothing back, yet the scroll sound still plays.
    /// </summary>
    public void ScrollLetter(int letterNumber)
    {
        switch (letterNumber)
        {
            case 0:
                newLetter = textMesh0.text;
                break;
            case 1:
                newLetter = textMesh1.text;
                break;
            case 2:
                newLetter = textMesh2.text;
                break;
            case 3:
                newLetter = textMesh3.text;
                break;
            case 4:
                newLetter = textMesh4.text;
                break;
            case 5:
                newLetter = textMesh5.text;
                break;
            case 6:
                newLetter = textMesh6.text;
                break;
        }

        // Cycle of 27 values: "." goes to "A", each letter to the next, and "Z" wraps to ".";
        // three scrolls from "Y" give "Z", ".", "A". Any other text is left as it is.
        switch (newLetter)
        {
            case ".":
                newLetter = "A";
                break;
            case "A":
                newLetter = "B";
                break;
            case "B":
                newLetter = "C";
                break;
            case "C":
                newLetter = "D";
                break;
            case "D":
                newLetter = "E";
                break;
            case "E":
                newLetter = "F";
                break;
            case "F":
                newLetter = "G";
                break;
            case "G":
                newLetter = "H";
                break;
            case "H":
                newLetter = "I";
                break;
            case "I":
                newLetter = "J";
                break;
            case "J":
                newLetter = "K";
                break;
            case "K":
                newLetter = "L";
                break;
            case "L":
                newLetter = "M";
                break;
            case "M":
                newLetter = "N";
                break;
            case "N":
                newLetter = "O";
                break;
            case "O":
                newLetter = "P";
                break;
            case "P":
                newLetter = "Q";
                break;
            case "Q":
                newLetter = "R";
                break;
            case "R":
                newLetter = "S";
                break;
            case "S":
                newLetter = "T";
                break;
            case "T":
                newLetter = "U";
                break;
            case "U":
                newLetter = "V";
                break;
            case "V":
                newLetter = "W";
                break;
            case "W":
                newLetter = "X";
                break;
            case "X":
                newLetter = "Y";
                break;
            case "Y":
                newLetter = "Z";
                break;
            case "Z":
                newLetter = ".";
                break;
        }

        switch (letterNumber)
        {
            case 0:
                textMesh0.text = newLetter;
                // char.Parse needs exactly one character, which every value of the cycle has.
                gs.letters[0] = char.Parse(newLetter);
                // Shows the new letter in the normal colour and delays the next blink so the
                // scrolled letter stays readable.
                textMesh0.gameObject.GetComponent<LetterFlasher>().PauseFlashingWhileScrolling();
                break;
            case 1:
                textMesh1.text = newLetter;
                gs.letters[1] = char.Parse(newLetter);
                textMesh1.gameObject.GetComponent<LetterFlasher>().PauseFlashingWhileScrolling();
                break;
            case 2:
                textMesh2.text = newLetter;
                gs.letters[2] = char.Parse(newLetter);
                textMesh2.gameObject.GetComponent<LetterFlasher>().PauseFlashingWhileScrolling();
                break;
            case 3:
                textMesh3.text = newLetter;
                gs.letters[3] = char.Parse(newLetter);
                textMesh3.gameObject.GetComponent<LetterFlasher>().PauseFlashingWhileScrolling();
                break;
            case 4:
                textMesh4.text = newLetter;
                gs.letters[4] = char.Parse(newLetter);
                textMesh4.gameObject.GetComponent<LetterFlasher>().PauseFlashingWhileScrolling();
                break;
            case 5:
                textMesh5.text = newLetter;
                gs.letters[5] = char.Parse(newLetter);
                textMesh5.gameObject.GetComponent<LetterFlasher>().PauseFlashingWhileScrolling();
                break;
            case 6:
                textMesh6.text = newLetter;
                gs.letters[6] = char.Parse(newLetter);
                textMesh6.gameObject.GetComponent<LetterFlasher>().PauseFlashingWhileScrolling();
                break;
        }

        scrollAudioSource.Play();
    }

    private void OnConfirmLetter(InputAction.CallbackContext context)
    {
        Debug.Log("num of subscribers=" + Broadcaster.GetNumOfSubscribers().ToString());
        if(acceptsUserInput == true)
        {
            entryTextCanvas.enabled = true;
            // Confirms on slots 0 to 5 stop the current slot blinking, start the next one and play
            // the letter sound; the slot-6 branch submits the name instead.
            if (letterNumber == 0)
            {
                letterNumber = 1;
                textMesh0.GetComponent<LetterFlasher>().SetIsFlashing(false);
                textMesh1.GetComponent<LetterFlasher>().SetIsFlashing(true);
                confirmLetterAudioSource.Play();
            }
            else if (letterNumber == 1)
            {
                letterNumber = 2;
                textMesh1.GetComponent<LetterFlasher>().SetIsFlashing(false);
                textMesh2.GetComponent<LetterFlasher>().SetIsFlashing(true);
                confirmLetterAudioSource.Play();
            }
            else if (letterNumber == 2)
            {
                letterNumber = 3;
                textMesh2.GetComponent<LetterFlasher>().SetIsFlashing(false);
                textMesh3.GetComponent<LetterFlasher>().SetIsFlashing(true);
                confirmLetterAudioSource.Play();
            }
            else if (letterNumber == 3)
            {
                letterNumber = 4;
                textMesh3.GetComponent<LetterFlasher>().SetIsFlashing(false);
                textMesh4.GetComponent<LetterFlasher>().SetIsFlashing(true);
                confirmLetterAudioSource.Play();
            }
            else if (letterNumber == 4)
            {
                letterNumber = 5;
                textMesh4.GetComponent<LetterFlasher>().SetIsFlashing(false);
                textMesh5.GetComponent<LetterFlasher>().SetIsFlashing(true);
                confirmLetterAudioSource.Play();
            }
            else if (letterNumber == 5)
            {
                letterNumber = 6;
                textMesh5.GetComponent<LetterFlasher>().SetIsFlashing(false);
                textMesh6.GetComponent<LetterFlasher>().SetIsFlashing(true);
                confirmLetterAudioSource.Play();
            }
            else if (letterNumber == 6)
            {
                letterNumber = 0;
                textMesh6.GetComponent<LetterFlasher>().SetIsFlashing(false);
                if(AddsAndSortsEntries == true)
                {
                    // The name is the seven slot texts joined as they stand, so unused slots keep
                    // their dots, for example "BOB....".
                    highScore.AddEntry(stopWatch.rideTimeInFloatSeconds, textMesh0.text + textMesh1.text + textMesh2.text + textMesh3.text + textMesh4.text + textMesh5.text + textMesh6.text);
                    highScore.SortEntries();
                }
                if (storesHighScoreToHarddrive == true)
                {
                    // Runs after the add and sort, so the file holds the new entry when the saver
                    // uses this same HighScoreS0.
                    highScoreFileSaver.SaveHighScoreToHarddisk();
                }
                if(setScoreInGmScoreboard == true)
                {
                    gmScoreboard.SetScoreEntry(textMesh0.text + textMesh1.text + textMesh2.text + textMesh3.text + textMesh4.text + textMesh5.text + textMesh6.text, stopWatch.rideTimeInFloatSeconds);
                }
                
                // Only the offline branch loads Start Screen here; with online scores active this
                // method stays in the current scene after calling UpdateLeaderBoard.
                if (globalSettings.onlineHighScoreActive)
                {
                    scoreToInternet.UpdateLeaderBoard(stopWatch.rideTimeInFloatSeconds, textMesh0.text + textMesh1.text + textMesh2.text + textMesh3.text + textMesh4.text + textMesh5.text + textMesh6.text);
                } else
                {
                    SceneManager.LoadScene("Start Screen");
                } 
                
                // Further presses do nothing until TYPE_IN_NAME is broadcast again.
                acceptsUserInput = false;
                entryTextCanvas.enabled = false;
                confirmNameAudioSource.Play();

            }
        }
    }

    /// <summary>
    /// Only the input handlers are detached here; the Broadcaster handler stays attached while
    /// disabled and is removed in OnDestroy.
    /// </summary>
    private void OnDisable()
    {
        inputActionAsset.FindActionMap("my action map").FindAction("Scroll Letter").performed -= OnScrollLetter;
        inputActionAsset.FindActionMap("my action map").FindAction("Confirm Letter").performed -= OnConfirmLetter;
    }

    private void OnDestroy()
    {
        // Removing a delegate that is not attached is a no-op in C#, so repeating the OnDisable
        // removals here is harmless.
        inputActionAsset.FindActionMap("my action map").FindAction("Scroll Letter").performed -= OnScrollLetter;
        inputActionAsset.FindActionMap("my action map").FindAction("Confirm Letter").performed -= OnConfirmLetter;

        if (Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdated))
        {
            Broadcaster.UpdateGameStates -= OnGameStateUpdated;
        }
    }
}
