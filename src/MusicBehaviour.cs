/*
 * Plays a playlist of clips that survives scene loads and controls its volume in two ways. Each
 * frame, Update moves to the next clip once the current one stops. When the global idle setting is
 * on, Update also counts the seconds since the last key press, fades the volume down to
 * reducedVolume after the idle limit and swells it back to 1 on any key. Separately, ControlVolume
 * listens to broadcast game states and sets the volume directly to reducedVolume or maxVolume when
 * reducedVolumeOnStartScreen is set.
 */
using UnityEngine;

public class MusicBehaviour : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] musics;
    public bool doesNotDestroyOnLoad = true;
    public float idleSecondsBeforeReducedVolume = 10;
    public float maxVolume = 1;
    public GlobalSettings globalSettings;

    public float reducedVolume = 0.5f;
    public float reductionSpeed = 1;
    public float swellSpeed = 1;
    int clipNumber;
    public bool reducedVolumeOnStartScreen;
    float reduceCounter = 0;
    TurnDirection turnDirection;

    void Awake()
    {
        // The tag count includes this object, so a count above one means another music object
        // already exists and this one is destroyed.
        if (GameObject.FindGameObjectsWithTag("Music").Length > 1)
            Destroy(this.gameObject);
        DontDestroyOnLoad(this.gameObject);
    }

    private void OnEnable()
    {
        if (!Broadcaster.CheckIfAllreadySubscribed(ControlVolume))
        {
            Broadcaster.UpdateGameStates += ControlVolume;
        }
    }

    void OnDestroy()
    {
        Broadcaster.UpdateGameStates -= ControlVolume;
    }

    // Update is called once per frame
    void Update()
    {
        if (!audioSource.isPlaying)
        {
            // clipNumber is raised before it is used, so it wraps to 0 after the last clip; e.g.
            // with three clips the order runs 1, 2, 0, 1.
            clipNumber++;
            if (clipNumber == musics.Length)
            {
                clipNumber = 0;
            }
            audioSource.clip = musics[clipNumber];
            audioSource.Play();
        }

        if (globalSettings.reducedVolumeAfterIdle)
        {
            reduceCounter += Time.deltaTime;
            // After the idle limit the direction turns Down. Once the volume reaches reducedVolume
            // it is clamped there and held Static.
            if (reduceCounter > idleSecondsBeforeReducedVolume)
            {
                if (audioSource.volume > reducedVolume)
                {
                    turnDirection = TurnDirection.Down;
                }
                else
                {
                    audioSource.volume = reducedVolume;
                    turnDirection = TurnDirection.Static;

                }

            }
            // Any key press restarts the idle count and, if the volume is below full, starts the
            // swell back up.
            if (Input.anyKeyDown)
            {
                reduceCounter = 0;
                if (audioSource.volume < 1)
                {
                    turnDirection = TurnDirection.Up;
                }

            }

            // Up raises the volume by swellSpeed per second until it reaches 1 and then holds it.
            // Down lowers it by reductionSpeed per second and relies on the idle check above to
            // stop at reducedVolume.
            switch (this.turnDirection)
            {
                case TurnDirection.Up:
                    if (audioSource.volume < 1)
                    {
                        audioSource.volume += swellSpeed * Time.deltaTime;
                    }
                    else
                    {
                        audioSource.volume = 1;
                        turnDirection = TurnDirection.Static;
                    }
                    break;
                case TurnDirection.Static:
                    break;
                case TurnDirection.Down:
                    audioSource.volume -= reductionSpeed * Time.deltaTime;
                    break;
                default:
                    break;
            }
        }

    }



    System.Collections.IEnumerator TurnDownVolume()
    {
        while (reduceCounter > idleSecondsBeforeReducedVolume)
        {
            audioSource.volume -= reductionSpeed * Time.deltaTime;

        }
        yield return null;

    }
    System.Collections.IEnumerator TurnUpVolume()
    {
        while (reduceCounter < idleSecondsBeforeReducedVolume)
        {
            audioSource.volume += swellSpeed * Time.deltaTime;

        }
        yield return null;

    }

    void ControlVolume(GameState.State state)
    {
        if (reducedVolumeOnStartScreen)
        {
            // The start screen and name entry get reducedVolume; every other broadcast state gets
            // maxVolume.
            if (state == GameState.State.START_SCREEN || state == GameState.State.TYPE_IN_NAME)
            {
                audioSource.volume = reducedVolume;
            }
            else
            {
                audioSource.volume = maxVolume;
            }
        }

    }

    private enum TurnDirection
    {
        Up,
        Down,
        Static
    }
}
