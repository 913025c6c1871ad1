/*
 * Plays the Level1 round through its input actions, collider contacts and simulated frames, and
 * checks riding, pickups, shooting, hits on skiers, the finish and name entry. The constructor
 * builds the scene and caches the player, its body and bag, the timer and the ammo and projectile
 * parents, which every test reads. Tap, CollectTwo and Shoot chain presses and frames so their
 * effects land before the asserts. RunSeconds passes the timed delays, such as the wait of about a
 * second before pushing works.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Level1 round as the scene joins it, played through input actions, contacts and frames.
/// </summary>
public class RoundTests : SceneTest
{
    /// <summary>
    /// Each test gets a new instance and a freshly reset host, so these lookups never carry over
    /// between tests.
    /// </summary>
    readonly GameObject player;
    readonly Rigidbody2D rb;
    readonly StorageBag bag;
    readonly StopWatch stopWatch;
    readonly Transform ammoHud;
    readonly Transform projectiles;

    public RoundTests()
    {
        Scenes.Load("http://127.0.0.1:9", false);
        Scenes.Level1();
        // One frame lets the scene's objects run their start-up before the lookups below.
        Host.Frame();
        player = GameObject.Find("Player");
        rb = Get<Rigidbody2D>(player);
        bag = Get<StorageBag>(player);
        stopWatch = Get<StopWatch>(GameObject.Find("Timer TMP"));
        ammoHud = GameObject.Find("Ammo HUD").transform;
        projectiles = GameObject.Find("Projectiles").transform;
    }

    /// <summary>
    /// The single frame between press and release is when scripts see the action held. The release
    /// gets no frame of its own, so the next frame sees it released.
    /// </summary>
    static void Tap(string action)
    {
        Scenes.actions[action].Press();
        Host.Frame();
        Scenes.actions[action].Release();
    }

    /// <summary>
    /// Clones the scene's one collectible so the player picks up two. The first frame lets the
    /// clone start before it is touched, and the last lets the pickups take effect before callers
    /// assert.
    /// </summary>
    void CollectTwo()
    {
        GameObject first = GameObject.Find("Collectible");
        GameObject second = Object.Instantiate(first);
        Host.Frame();
        Host.Touch(Get<BoxCollider2D>(player), Get<CircleCollider2D>(first));
        Host.Touch(Get<BoxCollider2D>(player), Get<CircleCollider2D>(second));
        Host.Frame();
    }

    /// <summary>
    /// A tap alone spawns nothing yet (the third test finds no projectile right after it), so three
    /// frames pass before the newest child of Projectiles is taken.
    /// </summary>
    GameObject Shoot()
    {
        Tap("Shoot");
        Host.Frames(3);
        return projectiles.GetChild(projectiles.childCount - 1).gameObject;
    }

    [Fact]
    public void RiderMovesAfterLevel1StartsPushesJumpsAndNeverGoesBack()
    {
        // Pushing in the first second of the round adds no speed; 1.1 seconds passes that delay.
        Tap("Push Action");
        Assert.Equal(0, rb.linearVelocity.x);
        Host.RunSeconds(1.1f);

        // The first jump starts the stopwatch but adds no upward speed; a later jump sets it to
        // 10.
        Tap("Jump Action");
        Assert.True(stopWatch.timerRunning);
        Assert.Equal(0, rb.linearVelocity.y);
        Tap("Push Action");
        Assert.InRange(rb.linearVelocity.x, 1.01f, 1.1f);
        Assert.True(Get<Animator>(player).GetBool("WalkingBool"));
        Tap("Jump Action");
        Assert.Equal(10, rb.linearVelocity.y);

        // Within one frame a backward speed is clamped to 0 and an excessive one to 15, and at
        // that speed the walking flag is off.
        rb.linearVelocity = new Vector2(-3, 0);
        Host.Frame();
        Assert.Equal(0, rb.linearVelocity.x);
        rb.linearVelocity = new Vector2(100, 0);
        Host.Frame();
        Assert.Equal(15, rb.linearVelocity.x, 0.01);
        Assert.False(Get<Animator>(player).GetBool("WalkingBool"));

        // Once the hard-brake state is broadcast, pushing adds no speed.
        Broadcaster.BroadcastUpdatedGameState(GameState.State.PLAYER_BRAKES_HARD);
        rb.linearVelocity = Vector2.zero;
        Tap("Push Action");
        Assert.Equal(0, rb.linearVelocity.x);
    }

    [Fact]
    public void PickupRemovesTheCollectibleAndLaysOutItsIcon()
    {
        // The sprite is read first because the collectible is gone after pickup.
        Sprite chosen = Get<InputSpriteManager>(GameObject.Find("Collectible")).chosenSprite;
        CollectTwo();
        Assert.Null(GameObject.Find("Collectible"));
        Assert.Equal(2, ammoHud.childCount);
        Assert.Same(chosen, Get<Image>(ammoHud.GetChild(0).gameObject).sprite);
        // Icons start at the HUD's own x and sit one unit apart, so the second is at x + 1.
        Assert.Equal(ammoHud.position.x + 1, ammoHud.GetChild(1).position.x);
        Assert.Equal(2, bag.projectilesStack.Count);
    }

    [Fact]
    public void ShootingSpendsTheFrontIconAndTheProjectileFliesHitsOnceAndGoes()
    {
        CollectTwo();
        Sprite front = Get<Image>(ammoHud.GetChild(0).gameObject).sprite;
        Host.RunSeconds(1.1f);
        // Right after the tap no projectile exists; it appears within three frames.
        Tap("Shoot");
        Assert.Equal(0, projectiles.childCount);
        Host.Frames(3);
        GameObject projectile = projectiles.GetChild(0).gameObject;
        // The projectile takes the front icon's sprite, and the remaining icon moves up to the
        // HUD's start.
        Assert.Same(front, Get<SpriteRenderer>(projectile).sprite);
        Assert.Equal(1, ammoHud.childCount);
        Assert.Equal(ammoHud.position.x, ammoHud.GetChild(0).position.x);
        Assert.Single(bag.projectilesStack);
        Assert.True(Get<AudioSource>(player).isPlaying);

        // After one frame of flight the projectile is lower, so it falls.
        float y = projectile.transform.position.y;
        Host.Frame();
        Assert.True(projectile.transform.position.y < y);
        // Hitting the piste disables its collider, so it hits once; once off screen it is
        // destroyed within 1.1 seconds.
        Host.Touch(Get<CircleCollider2D>(projectile), Get<BoxCollider2D>(GameObject.Find("Piste")));
        Assert.False(Get<CircleCollider2D>(projectile).enabled);
        Get<SpriteRenderer>(projectile).isVisible = false;
        Host.RunSeconds(1.1f);
        Assert.True(projectile == null);

        // The second shot spends the last ammo, and a third tap on the empty stack spawns nothing,
        // leaving one projectile.
        Shoot();
        Tap("Shoot");
        Host.Frames(3);
        Assert.Equal(1, projectiles.childCount);
        Assert.Empty(bag.projectilesStack);
    }

    [Fact]
    public void ProjectileAndHelmetHitsClonkSkiersOnceForBonusSeconds()
    {
        CollectTwo();
        Host.RunSeconds(1.1f);
        GameObject skier = GameObject.Find("Skier 1");
        TextMeshProUGUI hud = Get<TextMeshProUGUI>(GameObject.Find("Clonk HUD"));
        Animator bell = Get<Animator>(GameObject.Find("Clonk HUD"));
        // Ride time is set to 10 so the one-second bonus shows as 9.
        stopWatch.rideTimeInFloatSeconds = 10;
        // A hit moves the skier to the Empty Space layer, raises the clonk count to 1, takes a
        // second off and spawns a bonus-seconds object.
        Host.Touch(Get<CircleCollider2D>(Shoot()), Get<BoxCollider2D>(skier));
        Assert.Equal(LayerMask.NameToLayer("Empty Space"), skier.layer);
        Assert.True(Get<Animator>(skier).GetBool("HitSidewaysBool"));
        Assert.Equal(1, Get<ClonkCount>(GameObject.Find("ClonkParent")).globalClonkCount);
        Assert.Equal(9, stopWatch.rideTimeInFloatSeconds, 0.1);
        Assert.NotNull(GameObject.Find("Bonus Seconds(Clone)"));
        // The HUD text and bell flag update one frame later, and the bell flag clears on the frame
        // after that.
        Host.Frame();
        Assert.Equal("1", hud.text);
        Assert.True(bell.GetBool("HUDBellAnimationTriggerBool"));
        Host.Frame();
        Assert.False(bell.GetBool("HUDBellAnimationTriggerBool"));

        // A second hit on the same skier adds no clonk, and the bonus object is gone within 5.1
        // seconds.
        Host.Touch(Get<CircleCollider2D>(Shoot()), Get<BoxCollider2D>(skier));
        Assert.Equal(1, Get<ClonkCount>(GameObject.Find("ClonkParent")).globalClonkCount);
        Host.RunSeconds(5.1f);
        Assert.Null(GameObject.Find("Bonus Seconds(Clone)"));

        // With Nosegrab held, touching the child of Skier 2 adds two clonks at once (1 to 3),
        // freezes rotation and sends the player upward; rotation unfreezes within 0.25 seconds.
        Input.Set("Nosegrab", true);
        Host.Touch(Get<BoxCollider2D>(player), Get<CircleCollider2D>(GameObject.Find("Skier 2").transform.GetChild(0).gameObject));
        Assert.Equal(3, Get<ClonkCount>(GameObject.Find("ClonkParent")).globalClonkCount);
        Assert.True(rb.freezeRotation);
        Assert.True(rb.linearVelocity.y > 0);
        Host.RunSeconds(0.25f);
        Assert.False(rb.freezeRotation);
    }

    [Fact]
    public void FinishBrakesAtOnceThenAnimatesAndDampsThenOpensNameEntry()
    {
        Host.RunSeconds(1.1f);
        Tap("Push Action");
        // The finish stops the timer at once. The brake flag comes on between 0.9 and 1.0 seconds
        // later, with damping 100, and the name entry opens between 2.9 and 3.0 seconds after
        // that.
        Host.Touch(Get<BoxCollider2D>(player), Get<BoxCollider2D>(GameObject.Find("Ziel")));
        Assert.False(stopWatch.timerRunning);
        Host.RunSeconds(0.9f);
        Assert.False(Get<Animator>(player).GetBool("BreakBool"));
        Host.RunSeconds(0.1f);
        Assert.True(Get<Animator>(player).GetBool("BreakBool"));
        Assert.Equal(100, rb.linearDamping);
        Canvas entry = Get<Canvas>(GameObject.Find("Name Entry"));
        Host.RunSeconds(2.9f);
        Assert.False(entry.enabled);
        Host.RunSeconds(0.1f);
        Assert.True(entry.enabled);
    }

    [Fact]
    public void NameEntryTypesTheNameAndTheSeventhConfirmSavesItAndReturnsToStart()
    {
        // A scroll before name entry leaves the first letter reading '.'.
        Tap("Scroll Letter");
        Assert.Equal('.', Scenes.gameState.letters[0]);
        Host.RunSeconds(1.1f);
        Tap("Push Action");
        Host.RunSeconds(1);
        Broadcaster.BroadcastUpdatedGameState(GameState.State.TYPE_IN_NAME);
        float time = stopWatch.rideTimeInFloatSeconds;
        Assert.True(Get<Canvas>(GameObject.Find("Name Entry")).enabled);

        // Scroll counts for six letters, each then confirmed; zero scrolls keep '.', giving
        // BOB.... in the end.
        foreach (int scrolls in new[] { 2, 15, 2, 0, 0, 0 })
        {
            for (int i = 0; i < scrolls; i++) { Tap("Scroll Letter"); }
            Tap("Confirm Letter");
        }
        // Six confirms fill the letters but save nothing yet.
        Assert.Empty(Scenes.highScore.scoreEntryList);
        // Press, release and press again with no frame between them still save a single entry.
        Scenes.actions["Confirm Letter"].Press();
        Scenes.actions["Confirm Letter"].Release();
        Scenes.actions["Confirm Letter"].Press();
        Assert.Single(Scenes.highScore.scoreEntryList);
        Assert.Equal("BOB....", Scenes.highScore.scoreEntryList[0].name);
        Assert.Equal(time, Scenes.highScore.scoreEntryList[0].rideTimeInFloatSeconds);
        Assert.Equal("BOB....", new string(Scenes.gameState.letters));
        Assert.False(Get<Canvas>(GameObject.Find("Name Entry")).enabled);
        // The score is written to highscore.json in the test's temporary folder.
        Assert.Contains("BOB....", File.ReadAllText(Application.persistentDataPath + "\\highscore.json"));
        // One frame later the Start Screen is the only scene load the host has recorded.
        Host.Frame();
        Assert.Equal(new[] { "Start Screen" }, loads);
    }
}
