/*
 * Tests for the older levels: reaching the end of the map, the score screen, the title and end
 * screens, the ski-doo, skier spawning, landing bodies and collectibles. Most tests assign a
 * component's fields before SetActive(true), so whatever it reads when enabled is already in
 * place. Time is driven with Host.Frame, Frames and RunSeconds. Results are read from the scene
 * names recorded in loads, from PlayerPrefs, from transforms and from component fields.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The older generation's level flow and the slope props.
/// </summary>
public class ClassicLevelTests : SceneTest
{
    [Fact]
    public void PassingTheEndOfTheMapStoresTheScoreAndLoadsTheScoreScene()
    {
        GameObject clonks = Make("ClonkParent", typeof(ClonkCount));
        GameObject rider = Make("Rider", typeof(GoToScoreScrene));
        Get<GoToScoreScrene>(rider).loadScene = "ScoreScene";
        clonks.SetActive(true);
        rider.SetActive(true);
        // A frame runs first so both components have started; the count is then written directly
        // instead of being collected.
        Host.Frame();
        Get<ClonkCount>(clonks).globalClonkCount = 7;
        // At x = 670 nothing loads but at 676 the score scene does, so the trigger point lies
        // between the two.
        rider.transform.position = new Vector3(670, 0, 0);
        Host.Frame();
        Assert.Empty(loads);

        rider.transform.position = new Vector3(676, 0, 0);
        Host.Frame();
        // The count set on ClonkCount is what ends up in PlayerPrefs under "Score".
        Assert.Equal(7, PlayerPrefs.GetInt("Score"));
        Assert.Equal(new[] { "ScoreScene" }, loads);
    }

    /// <summary>
    /// The rows bracket the rating bands: 4 still needs practice, 5 is already reasonable, and 15
    /// reaches the top text.
    /// </summary>
    [Theory]
    [InlineData(4, " ... need some more practice.")]
    [InlineData(5, " ... quite reasonable.")]
    [InlineData(15, " ... that´s just so sick, dude.")]
    public void ScoreScreenRatesTheClonks(int score, string rating)
    {
        PlayerPrefs.SetInt("Score", score);
        GameObject screen = Make("Score", typeof(TextMeshProUGUI), typeof(DisplayEndscoreScript));
        DisplayEndscoreScript display = Get<DisplayEndscoreScript>(screen);
        // The first two text fields share one component, so the score is checked through
        // myTextMesh02; the rating gets an object of its own so the two texts can be told apart.
        display.myTextMesh01 = display.myTextMesh02 = Get<TextMeshProUGUI>(screen);
        display.myTextMesh03 = new GameObject("Rating").AddComponent<TextMeshProUGUI>();
        screen.SetActive(true);
        Host.Frame();
        Assert.Equal(score.ToString(), display.myTextMesh02.text);
        Assert.Equal(rating, display.myTextMesh03.text);
    }

    [Fact]
    public void EndscreenReplaysOnReturnAndQuitsOnEscape()
    {
        // Added with AddComponent on a fresh object, so it is active at once without Make or
        // SetActive.
        new GameObject("End").AddComponent<Endscreen>();
        Host.Frame();
        Input.Set("escape", true);
        Host.Frame();
        // Escape asks to quit but loads no scene; only return loads the first level.
        Assert.True(Host.QuitRequested);
        Assert.Empty(loads);
        Input.Set("return", true);
        Host.Frame();
        Assert.Equal(new[] { "Level 01" }, loads);
    }

    [Fact]
    public void TitleLoadsLevel01ForAKeyOnlyAfterFiveSeconds()
    {
        GameObject title = Make("Title", typeof(Text), typeof(Animator), typeof(LoadLevel01));
        Text text = Get<LoadLevel01>(title).lo = Get<Text>(title);
        Animator am = Get<LoadLevel01>(title).am = Get<Animator>(title);
        title.SetActive(true);
        Input.Set("space", true);
        // Space stays held the whole time, yet after 4.9 seconds nothing has loaded and the prompt
        // text is still off.
        Host.RunSeconds(4.9f);
        Assert.Empty(loads);
        Assert.False(text.enabled);

        // At 5.1 seconds the prompt is back on, the animator flag is set and "Level 01" is loaded.
        Host.RunSeconds(0.2f);
        Assert.True(text.enabled);
        Assert.True(am.GetBool("noMorePressKeyText"));
        Assert.Equal("Level 01", loads[0]);
    }

    [Fact]
    public void PassingX675LoadsTheOtherGame()
    {
        GameObject rider = new GameObject("Rider");
        rider.AddComponent<BackToLawinensprengung>();
        Host.Frame();
        // Half a unit past 675 is enough to switch to the other game.
        rider.transform.position = new Vector3(675.5f, 0, 0);
        Host.Frame();
        Assert.Equal("firstPictureLevenjerz", loads[0]);
    }

    [Fact]
    public void SkiDooAcceleratesFromRestAndStopsPushingAboveMaxSpeed()
    {
        GameObject skiDoo = Make("SkiDoo", typeof(Rigidbody2D), typeof(SkiDooMovement));
        SkiDooMovement movement = Get<SkiDooMovement>(skiDoo);
        movement.rb = Get<Rigidbody2D>(skiDoo);
        movement.forwardForce = new Vector3(1000, 0, 0);
        // The force is large against a maxSpeed of 2, so only the speed check can keep the
        // velocity near 2.
        movement.maxSpeed = 2;
        skiDoo.SetActive(true);
        Host.Frames(2);
        Assert.True(movement.rb.linearVelocity.x > 0);
        Host.Frames(20);
        // Twenty frames later the speed sits between maxSpeed and 2.5, so the pushing has stopped
        // instead of accelerating on.
        Assert.InRange(movement.rb.linearVelocity.x, 2, 2.5f);
    }

    [Fact]
    public void RandomSpawnPlacesTheSkiersOnceAlongTheSlope()
    {
        GameObject prefab = Host.Prefab("Skier");
        // The tag lets FindGameObjectsWithTag count the spawned copies.
        prefab.tag = "Skier";
        RandomSpawn spawn = new GameObject("Spawner").AddComponent<RandomSpawn>();
        spawn.mySkierPrefab = prefab;
        spawn.skierAmount = 5;
        Host.Frames(3);
        GameObject[] skiers = GameObject.FindGameObjectsWithTag("Skier");
        // Exactly skierAmount skiers after three frames shows the spawn ran once and not every
        // frame.
        Assert.Equal(5, skiers.Length);
        Assert.All(skiers, s => Assert.InRange(s.transform.position.x, 15, 600));
    }

    [Fact]
    public void LandedBodyTurnsKinematicTriggerOnlyOnGround()
    {
        GameObject body = Make("Body", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(triggerTrigger));
        GameObject ground = Make("Ground", typeof(BoxCollider2D));
        GameObject rock = Make("Rock", typeof(BoxCollider2D));
        ground.tag = "groundTag";
        body.SetActive(true);
        ground.SetActive(true);
        rock.SetActive(true);
        // Host.Touch delivers the contact at once, so each assertion follows the touch with no
        // extra frame.
        Host.Frame();
        Host.Touch(Get<CircleCollider2D>(body), Get<BoxCollider2D>(rock));
        // A contact with an untagged collider leaves the body solid.
        Assert.False(Get<CircleCollider2D>(body).isTrigger);
        Host.Touch(Get<CircleCollider2D>(body), Get<BoxCollider2D>(ground));
        // Only a groundTag contact makes the collider a trigger and the body kinematic.
        Assert.True(Get<CircleCollider2D>(body).isTrigger);
        Assert.Equal(RigidbodyType2D.Kinematic, Get<Rigidbody2D>(body).bodyType);
    }

    [Fact]
    public void CollectiblePicksOneOfItsSprites()
    {
        GameObject collectible = Make("Collectible", typeof(SpriteRenderer), typeof(InputSpriteManager));
        // Three distinct instances: Contains shows one of them was chosen, and Same shows the
        // renderer got that very instance.
        List<Sprite> sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        Get<InputSpriteManager>(collectible).collectibleSprites = sprites;
        collectible.SetActive(true);
        Host.Frame();
        Assert.Contains(Get<InputSpriteManager>(collectible).chosenSprite, sprites);
        Assert.Same(Get<InputSpriteManager>(collectible).chosenSprite, Get<SpriteRenderer>(collectible).sprite);
    }
}
