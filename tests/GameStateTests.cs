/*
 * Tests for the game-state broadcast: SetGameState sends one state, and the screen behaviours
 * subscribe and react to it. Broadcaster keeps its subscribers statically across tests, so each
 * test removes what it adds. GetNumOfSubscribers reports -1 when nothing is subscribed, as the
 * checks at the start and after destruction expect.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameStateTests : SceneTest
{
    [Fact]
    public void SetGameStateBroadcastsOnceInOrderAndScreensShowOnlyTheHighScore()
    {
        Assert.Equal(-1, Broadcaster.GetNumOfSubscribers());
        GameObject screen = Make("Screen", typeof(Canvas), typeof(Image), typeof(CanvasBehaviour), typeof(GrayLayerBehaviour));
        Get<GrayLayerBehaviour>(screen).image = Get<Image>(screen);
        // Canvas and Image start disabled so their being enabled proves the broadcast switched
        // them on.
        Get<Canvas>(screen).enabled = false;
        Get<Image>(screen).enabled = false;
        screen.SetActive(true);
        List<GameState.State> seen = new List<GameState.State>();
        // record subscribes straight to the event, so the test sees every state broadcast.
        Broadcaster.MyDelegate record = s => seen.Add(s);
        Broadcaster.UpdateGameStates += record;
        GameObject starter = Make("Starter", typeof(SetGameState));
        Get<SetGameState>(starter).newState = GameState.State.SHOW_HIGHSCORE;
        starter.SetActive(true);

        Host.Frame();

        // One frame runs SetGameState, and exactly one SHOW_HIGHSCORE arrives.
        Assert.Equal(new[] { GameState.State.SHOW_HIGHSCORE }, seen);
        Assert.True(Get<Canvas>(screen).enabled);
        Assert.True(Get<Image>(screen).enabled);
        // Three subscribers: the two screen behaviours plus record.
        Assert.Equal(3, Broadcaster.GetNumOfSubscribers());

        Broadcaster.BroadcastUpdatedGameState(GameState.State.LEVEL1);
        Assert.False(Get<Canvas>(screen).enabled);
        Assert.False(Get<Image>(screen).enabled);
        // Removes record so the static event carries nothing into later tests.
        Broadcaster.UpdateGameStates -= record;
    }

    [Fact]
    public void ReEnabledSubscribersAreNotAddedTwiceAndLeaveOnDestroy()
    {
        GameObject screen = Make("Screen", typeof(Canvas), typeof(CanvasBehaviour), typeof(GrayLayerBehaviour));
        screen.SetActive(true);
        Get<CanvasBehaviour>(screen).enabled = false;
        Get<CanvasBehaviour>(screen).enabled = true;
        Get<GrayLayerBehaviour>(screen).enabled = false;
        // CanvasBehaviour was disabled and enabled again yet counts once; with GrayLayerBehaviour
        // off only it remains.
        Assert.Equal(1, Broadcaster.GetNumOfSubscribers());
        Get<GrayLayerBehaviour>(screen).enabled = true;
        Assert.Equal(2, Broadcaster.GetNumOfSubscribers());

        // Destroy takes effect after the frame, and then both behaviours have left, leaving -1.
        Object.Destroy(screen);
        Host.Frame();
        Assert.Equal(-1, Broadcaster.GetNumOfSubscribers());
    }

    [Fact]
    public void CanvasIgnoresStatesWhenItsFlagIsOff()
    {
        GameObject screen = Make("Screen", typeof(Canvas), typeof(CanvasBehaviour));
        // With the flag off, a LEVEL1 broadcast leaves the canvas enabled.
        Get<CanvasBehaviour>(screen).enablesCanvasOnShowHighScoreState = false;
        screen.SetActive(true);
        Broadcaster.BroadcastUpdatedGameState(GameState.State.LEVEL1);
        Assert.True(Get<Canvas>(screen).enabled);
    }
}
