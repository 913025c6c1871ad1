/*
 * Runs the finish sequence when the player enters this trigger: it broadcasts PLAYER_BRAKES_HARD
 * at once, then after timeFromFinishingToBreakAnimation sets BreakBool and raises the player's
 * linear damping, and after timeFromBreakStateToTypeInState broadcasts TYPE_IN_NAME. Each physics
 * step in which the player's horizontal velocity is zero or negative clears BreakBool again. It
 * subscribes a handler to Broadcaster in Start and removes it on destroy.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

public class ZielBehaviour : MonoBehaviour
{
    public float timeFromBreakStateToTypeInState = 4f;
    public float timeFromFinishingToBreakAnimation = 1f;
    public float playerRb_linearDragForBreaking = 100f;

    BoxCollider2D coll;
    Animator playerAnimator;
    Rigidbody2D playerRb;


    // Start is called before the first frame update
    void Start()
    {
        if (!Broadcaster.CheckIfAllreadySubscribed(CheckGameState)) { Broadcaster.UpdateGameStates += CheckGameState; }
        playerAnimator = GameObject.FindWithTag("PlayerTag").GetComponent<Animator>();
        playerRb = GameObject.FindWithTag("PlayerTag").GetComponent<Rigidbody2D>();

    }

 

    void OnTriggerEnter2D(Collider2D collision)
	{
        if (collision.gameObject.CompareTag("PlayerTag"))
        {


            Broadcaster.BroadcastUpdatedGameState(GameState.State.PLAYER_BRAKES_HARD);
            // These Invoke calls resolve methods by name string, so renaming them breaks the
            // sequence silently; the defaults put braking 1 s and the name prompt 4 s after the
            // finish.
            Invoke("BroadcastNextState", timeFromBreakStateToTypeInState);

            Invoke("TriggerBreakAnimation", timeFromFinishingToBreakAnimation);
            Invoke("ActuallyBreakPlayer", timeFromFinishingToBreakAnimation);



        }
    }

    void FixedUpdate() {

        if (playerRb.linearVelocity.x <= 0)
        {

            TriggerOlloStandStillAnimation();
        }
    }
    void BroadcastNextState()
    {
        Broadcaster.BroadcastUpdatedGameState(GameState.State.TYPE_IN_NAME);
    }
    void CheckGameState(GameState.State gs)
    { 
    }
    void ActuallyBreakPlayer()
    {
        playerRb.linearDamping = playerRb_linearDragForBreaking;
    }
    void TriggerBreakAnimation()
    {
        playerAnimator.SetBool("BreakBool", true);

    }
    void TriggerOlloStandStillAnimation()
    {
        playerAnimator.SetBool("BreakBool", false);
    }

    void OnDestroy()
    {
        if (Broadcaster.CheckIfAllreadySubscribed(CheckGameState)) { Broadcaster.UpdateGameStates -= CheckGameState; }
    }
}
