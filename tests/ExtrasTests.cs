/*
 * Tests for the smaller components: the player-name file, the music player, the two reset timers,
 * the follow camera with its HUD extras, kiosk options and the test broadcast. The helpers
 * NameStorage and Music build a configured object so several tests can share the setup. The reset
 * tests press and release actions in the shared actions asset while RunSeconds advances time.
 * Scene loads appear in loads, and broadcasts are sent straight through Broadcaster.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Name memory, music, resets, HUD extras, kiosk options and the test broadcast.
/// </summary>
public class ExtrasTests : SceneTest
{
    /// <summary>
    /// Writes the name file before activation so it is already there when the component starts,
    /// runs one frame, and returns the GameState it wired in.
    /// </summary>
    GameState NameStorage(string fileText)
    {
        File.WriteAllText(Path.Combine(folder, "playerLetters.json"), fileText);
        GameObject go = Make("Names", typeof(PlayerNameStorage));
        GameState gs = Get<PlayerNameStorage>(go).gs = ScriptableObject.CreateInstance<GameState>();
        go.SetActive(true);
        Host.Frame();
        return gs;
    }

    [Fact]
    public void PlayerNameIsReadAtStartAndWrittenOnSceneLoad()
    {
        GameState gs = NameStorage("{\"letters\":[\"B\",\"O\",\"B\",\".\",\".\",\".\",\".\"]}");
        Assert.Equal("BOB....", new string(gs.letters));
        gs.letters = "ANNA...".ToCharArray();
        // Loading a scene is what writes the in-memory letters back to the file, in JsonUtility's
        // array form.
        SceneManager.LoadScene("Start Screen");
        Host.Frame();
        Assert.Equal("{\"letters\":[\"A\",\"N\",\"N\",\"A\",\".\",\".\",\".\"]}", File.ReadAllText(Path.Combine(folder, "playerLetters.json")));
    }

    [Fact]
    public void BrokenNameFileKeepsTheLetters()
    {
        // An unparseable file leaves the seven dots the fresh GameState already had.
        Assert.Equal(".......", new string(NameStorage("not json").letters));
    }

    MusicBehaviour Music(GlobalSettings settings)
    {
        GameObject go = Make("Music", typeof(AudioSource), typeof(MusicBehaviour));
        go.tag = "Music";
        MusicBehaviour music = Get<MusicBehaviour>(go);
        music.audioSource = Get<AudioSource>(go);
        // 100 samples at 100 Hz make each clip exactly one second long, so the next clip can be
        // checked by the second.
        music.musics = new[] { AudioClip.Create("One", 100, 1, 100, false), AudioClip.Create("Two", 100, 1, 100, false) };
        music.globalSettings = settings;
        music.reducedVolumeOnStartScreen = true;
        music.idleSecondsBeforeReducedVolume = 2;
        go.SetActive(true);
        return music;
    }

    [Fact]
    public void MusicPlaysOnWrapsSurvivesLoadsAndKeepsOneCopy()
    {
        MusicBehaviour music = Music(ScriptableObject.CreateInstance<GlobalSettings>());
        Host.Frame();
        // "Two" plays first, "One" follows 1.05 s later, and "Two" comes back after another
        // second, so the list wraps from last to first.
        Assert.Equal("Two", music.audioSource.clip.name);
        Host.RunSeconds(1.05f);
        Assert.Equal("One", music.audioSource.clip.name);
        Host.RunSeconds(1);
        Assert.Equal("Two", music.audioSource.clip.name);

        // A second tagged copy made before a scene load is destroyed by the load while the first
        // survives; == null reads Unity's destroyed state.
        MusicBehaviour second = Music(music.globalSettings);
        SceneManager.LoadScene("Level1");
        Host.Frame();
        Assert.True(second == null);
        Assert.False(music == null);
        Assert.Equal(1, Broadcaster.GetNumOfSubscribers());

        // START_SCREEN and TYPE_IN_NAME halve the volume to 0.5, and LEVEL1 restores it to 1.
        Broadcaster.BroadcastUpdatedGameState(GameState.State.START_SCREEN);
        Assert.Equal(0.5f, music.audioSource.volume);
        Broadcaster.BroadcastUpdatedGameState(GameState.State.LEVEL1);
        Assert.Equal(1, music.audioSource.volume);
        Broadcaster.BroadcastUpdatedGameState(GameState.State.TYPE_IN_NAME);
        Assert.Equal(0.5f, music.audioSource.volume);
    }

    [Fact]
    public void IdleMusicFadesDownAndSwellsBackOnAKey()
    {
        GlobalSettings settings = ScriptableObject.CreateInstance<GlobalSettings>();
        settings.reducedVolumeAfterIdle = true;
        MusicBehaviour music = Music(settings);
        // With idleSecondsBeforeReducedVolume = 2 the volume is still 1 after two seconds and at
        // 0.5 one second later.
        Host.RunSeconds(2);
        Assert.Equal(1, music.audioSource.volume);
        Host.RunSeconds(1);
        Assert.Equal(0.5f, music.audioSource.volume);
        // A key press brings the volume back to 1 within a second.
        Input.Set("a", true);
        Host.Frame();
        Host.RunSeconds(1);
        Assert.Equal(1, music.audioSource.volume);
    }

    [Fact]
    public void HoldingBothLetterButtonsPastTheTimeReloadsLevel1()
    {
        GameObject go = Make("Reset", typeof(ResetGameOnHoldButtonsPressed));
        Get<ResetGameOnHoldButtonsPressed>(go).inputActionAsset = actions;
        // Both buttons must be held together for pressTimeBeforeReset = 1 second.
        Get<ResetGameOnHoldButtonsPressed>(go).pressTimeBeforeReset = 1;
        go.SetActive(true);
        actions["Scroll Letter"].Press();
        actions["Confirm Letter"].Press();
        Host.RunSeconds(0.6f);
        // Releasing Scroll Letter for one frame restarts the count. Without the restart, 0.6 + 0.9
        // = 1.5 s would already have loaded; the load comes only at 1.1 s after the new press.
        actions["Scroll Letter"].Release();
        Host.Frame();
        actions["Scroll Letter"].Press();
        Host.RunSeconds(0.9f);
        Assert.Empty(loads);
        Host.RunSeconds(0.2f);
        Assert.Equal("Level1", loads[0]);
    }

    [Fact]
    public void IdlingInLevel1ReturnsToTheStartScreenAndLetterInputRestartsTheCount()
    {
        GameObject go = Make("Idle", typeof(ResetGameOnNoPlayerAction));
        Get<ResetGameOnNoPlayerAction>(go).inputActionAsset = actions;
        Get<ResetGameOnNoPlayerAction>(go).afterInactiveSeconds = 2;
        go.SetActive(true);
        Broadcaster.BroadcastUpdatedGameState(GameState.State.TYPE_IN_NAME);
        Host.RunSeconds(3);
        Broadcaster.BroadcastUpdatedGameState(GameState.State.LEVEL1);
        Host.RunSeconds(1.5f);
        // A letter press after 1.5 s restarts the count. Without it, 1.5 + 1.9 = 3.4 s would
        // exceed 2; the load comes at 2.1 s after the press.
        actions["Confirm Letter"].Press();
        Host.RunSeconds(1.9f);
        Assert.Empty(loads);
        Host.RunSeconds(0.2f);
        Assert.Equal("Start Screen", loads[0]);
    }

    [Fact]
    public void CameraFollowsThePlayerFramerateShowsUntilOffAndIconsSpin()
    {
        GameObject player = new GameObject("Player") { tag = "PlayerTag" };
        player.transform.position = new Vector3(10, 5, 0);
        GameObject hud = Make("Camera", typeof(FollowCam2), typeof(TextMeshProUGUI), typeof(Framerate), typeof(IconMovment));
        Get<Framerate>(hud).textMesh = Get<TextMeshProUGUI>(hud);
        hud.SetActive(true);
        Host.Frame();
        // One frame moves the camera from the origin to (2.16, 1.08). After 200 frames it rests at
        // (18, 3), an offset of (8, -2) from the player at (10, 5).
        Assert.Equal(2.16f, hud.transform.position.x, 0.01);
        Assert.Equal(1.08f, hud.transform.position.y, 0.01);
        Assert.Equal("50 fps", Get<TextMeshProUGUI>(hud).text);
        // IconMovment on the same transform turns it one degree on the first frame.
        Assert.Equal(1, hud.transform.eulerAngles.z, 0.01);
        Host.Frames(199);
        Assert.Equal(18, hud.transform.position.x, 0.01);
        Assert.Equal(3, hud.transform.position.y, 0.01);

        Get<Framerate>(hud).showsFramerateOnHUD = false;
        Host.Frame();
        // With the display off, the text the test clears stays empty for half a second, so it is
        // no longer written.
        Get<TextMeshProUGUI>(hud).text = "";
        Host.RunSeconds(0.5f);
        Assert.Equal("", Get<TextMeshProUGUI>(hud).text);
    }

    [Fact]
    public void KioskHidesTheCursorAndEscapeQuits()
    {
        GameObject kiosk = Make("Kiosk", typeof(NoCursor), typeof(QuitOptions));
        kiosk.SetActive(true);
        Host.Frame();
        // The cursor is hidden after one frame, and escape only asks to quit.
        Assert.False(Cursor.visible);
        Assert.False(Host.QuitRequested);
        Input.Set("escape", true);
        Host.Frame();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void KeyBSendsTheTestBroadcastToReceivers()
    {
        GameObject test = Make("Receiver", typeof(TryBroadcast2), typeof(TryReceive));
        test.SetActive(true);
        Host.Frame();
        // No log line before b is pressed; one frame with b held delivers it.
        Assert.DoesNotContain("Receiverreceiving", Host.Log);
        Input.Set("b", true);
        Host.Frame();
        Assert.Contains("Receiverreceiving", Host.Log);
    }
}
