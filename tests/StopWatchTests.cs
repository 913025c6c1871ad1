/*
 * Builds a lone timer object holding a text, a letter flasher and a StopWatch, and checks the red
 * running display, the bonus subtraction, the response to game-state broadcasts and the subscriber
 * count after the timer is destroyed. Fields are set while the object is inactive, and it is
 * activated afterwards.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class StopWatchTests : SceneTest
{
    [Fact]
    public void RunsInRedSubtractsTheBonusAndStopsOutsideLevel1()
    {
        GameObject timer = Make("Timer TMP", typeof(TextMeshProUGUI), typeof(LetterFlasher), typeof(StopWatch));
        StopWatch stopWatch = Get<StopWatch>(timer);
        stopWatch.inputActionAsset = actions;
        stopWatch.letterFlasher = Get<LetterFlasher>(timer);
        Get<LetterFlasher>(timer).flashyColor = new Color(1, 1, 0);
        timer.SetActive(true);
        Host.Frame();
        // Activating the timer does not start it, and it starts only after canStartStopwatch is
        // set.
        Assert.False(stopWatch.timerRunning);
        stopWatch.canStartStopwatch = true;

        stopWatch.StartStopWatch();
        Host.RunSeconds(1.5f);
        TextMeshProUGUI text = Get<TextMeshProUGUI>(timer);
        Assert.Equal(Color.red, text.color);
        // After 1.5 seconds the text is red and reads 0:1: followed by digits.
        Assert.Matches(@"^0:1:\d+$", text.text);

        // The bonus takes one second off, so 1.5 becomes about 0.5.
        stopWatch.SubtractTimeBonus();
        Assert.InRange(stopWatch.rideTimeInFloatSeconds, 0.49f, 0.51f);

        Broadcaster.BroadcastUpdatedGameState(GameState.State.LEVEL1);
        Assert.True(stopWatch.timerRunning);
        // The hard-brake state stops the timer, clears the start permission and restores the
        // flasher's colour, while the time stays frozen.
        Broadcaster.BroadcastUpdatedGameState(GameState.State.PLAYER_BRAKES_HARD);
        Host.RunSeconds(1);
        Assert.False(stopWatch.timerRunning);
        Assert.False(stopWatch.canStartStopwatch);
        Assert.Equal(new Color(1, 1, 0), text.color);
        Assert.InRange(stopWatch.rideTimeInFloatSeconds, 0.49f, 0.51f);

        Object.Destroy(timer);
        Host.Frame();
        Assert.Equal(-1, Broadcaster.GetNumOfSubscribers());
    }
}
