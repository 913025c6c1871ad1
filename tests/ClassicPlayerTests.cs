/*
 * Tests for the legacy-input rider: pushing, braking and jumping on the ground, and flying, grabs
 * and steering in the air. The constructor builds one rider with every old player component and a
 * groundTag floor, so each test starts from the same grounded rider. Input axes and buttons are
 * set through Input. Results are read from the body's velocity, the transform's angle and the
 * Animator's bools.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The legacy-input player of the older levels, driven by Input axes and buttons and ground
/// contacts.
/// </summary>
public class ClassicPlayerTests : SceneTest
{
    readonly GameObject rider;
    readonly GameObject ground;
    readonly Rigidbody2D rb;
    readonly Animator am;

    public ClassicPlayerTests()
    {
        rider = Make("Rider", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(isPlayerGrounded),
        typeof(PlayerMovement), typeof(PlayerJump), typeof(PlayerRotation), typeof(PlayerStop), typeof(PlayerWalking),
        typeof(PlayerBackflipSimpleGrab), typeof(TriggerBreakAnimation), typeof(TriggerFlyingAnimation), typeof(TriggerOllieAnimation),
        typeof(CharacterAnimationController));
        ground = Make("Ground", typeof(BoxCollider2D));
        rb = Get<Rigidbody2D>(rider);
        am = Get<Animator>(rider);
        // PlayerJump is the only component whose Rigidbody2D is wired by hand.
        Get<PlayerJump>(rider).rb = rb;
        ground.tag = "groundTag";
        ground.SetActive(true);
        rider.SetActive(true);
        // Fifteen frames pass before the first ground contact is reported. The landing happens
        // here so every test begins grounded.
        Host.Frames(15);
        Host.Touch(Get<BoxCollider2D>(rider), Get<BoxCollider2D>(ground));
    }

    [Fact]
    public void OnTheGroundPushingBrakingAndJumpingWithTheCooldown()
    {
        Assert.True(am.GetBool("StandStillBool"));
        // Vertical +1 pushes the rider forward along x; -1 below brakes.
        Input.SetAxis("Vertical", 1);
        Host.Frames(10);
        Assert.True(rb.linearVelocity.x > 0);
        Assert.True(am.GetBool("WalkingBool"));
        Assert.False(am.GetBool("StandStillBool"));

        float pushed = rb.linearVelocity.x;
        Input.SetAxis("Vertical", -1);
        Host.Frame();
        Assert.True(rb.linearVelocity.x < pushed);
        Assert.True(am.GetBool("BreakBool"));
        Input.SetAxis("Vertical", 0);

        Input.Set("Jump", true);
        Host.Frame();
        // A jump sets the vertical speed to 250 and crouches the rider.
        Assert.Equal(250, rb.linearVelocity.y, 0.01);
        Assert.True(am.GetBool("CrouchBool"));
        Input.Set("Jump", false);
        Host.Frame();
        Assert.True(am.GetBool("ollieBool"));
        Input.Set("Jump", true);
        Host.Frame();
        // The second press leaves y at 250, not 500. No ground contact has ended, so flyingBool
        // stays false.
        Assert.Equal(250, rb.linearVelocity.y, 0.01);
        Assert.False(am.GetBool("flyingBool"));

        // Called directly because nothing here sets off the schuss pose.
        Get<CharacterAnimationController>(rider).TriggerSchussBool();
        Assert.True(am.GetBool("schussBool"));
    }

    [Fact]
    public void InTheAirItFliesGrabsAndSteersButCannotJump()
    {
        GameObject slope = Make("Slope", typeof(BoxCollider2D));
        slope.tag = "groundTag";
        slope.SetActive(true);
        // With two groundTag contacts, parting from one keeps the rider grounded; only parting
        // from the last one below makes it airborne and flying.
        Host.Touch(Get<BoxCollider2D>(rider), Get<BoxCollider2D>(slope));
        Host.Part(Get<BoxCollider2D>(rider), Get<BoxCollider2D>(ground));
        Assert.True(Get<isPlayerGrounded>(rider).isGrounded);
        Assert.False(am.GetBool("flyingBool"));
        Host.Part(Get<BoxCollider2D>(rider), Get<BoxCollider2D>(slope));
        Assert.False(Get<isPlayerGrounded>(rider).isGrounded);
        Assert.True(am.GetBool("flyingBool"));
        Input.Set("Melon", true);
        Input.Set("Nosegrab", true);
        Input.SetAxis("Horizontal", 1);
        Input.Set("Jump", true);
        Host.Frame();
        Assert.True(am.GetBool("MelonBool"));
        Assert.True(am.GetBool("NoseBool"));
        Assert.False(am.GetBool("MethodBool"));
        // Jump in the air leaves the vertical speed at 0.
        Assert.Equal(0, rb.linearVelocity.y);
        // eulerAngles.z runs from 0 to 360, so 354 is a turn of -6 degrees in one frame for
        // Horizontal = 1.
        Assert.Equal(354, rider.transform.eulerAngles.z, 0.1);

        Host.Touch(Get<BoxCollider2D>(rider), Get<BoxCollider2D>(ground));
        // Landing clears flying at once; the grab bools clear on the next frame.
        Assert.False(am.GetBool("flyingBool"));
        Host.Frame();
        Assert.False(am.GetBool("MelonBool"));
        Assert.False(am.GetBool("flyingBool"));
    }
}
