/*
 * Drives the player's body by reading jump, shoot and push input from an input action asset,
 * applying impulses and velocity limits to a Rigidbody2D, and firing projectiles drawn from a
 * storage bag. Control is gated by canMove, which turns on 1.1 seconds after the broadcaster
 * reports LEVEL1 and turns off for any other state. Jumping and pushing start the StopWatch found
 * in the scene. Shooting removes the front ammo entry and its HUD icon, then has ArrangeAmmoIcons
 * lay out the remaining icons. Input and state handlers are attached in OnEnable and detached in
 * both OnDisable and OnDestroy.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class CharacterMovement : MonoBehaviour
{
    public Animator animator;

    public InputActionAsset inputActionAsset;


    public CharacterAnimationController characterAnimationController;
    public GameObject dildoPrefab;

    public Transform projectileParent;
    public Vector3 projectileOffset;

    public Rigidbody2D rb;

    Vector2 jumpForceVector;



    public float jumpForce = 10f;
    public float maxSpeed = 15f;
    public float maxRot = 50f;


    public bool breaksInFinishGoal = true;

    public StorageBag storageBag;

    public ArrangeAmmoIcons arrangeAmmoIcons;


    /// <summary>
    /// Gate for all input, set only by MakeMovable and cleared by any state other than LEVEL1.
    /// </summary>
    private bool canMove = false;

    /// <summary>
    /// Blocks pushing until MakeMovable clears it; nothing in this class sets it back to true.
    /// </summary>
    public bool isInitialPushActionBlocked = true;



    public AudioSource audioSource;

    public float pushForwardVelocityThreshold = 1.0f;
    public float forwardPushForce = 1.0f;

    InputAction pushAction;

    BoxCollider2D coll;


    /// <summary>
    /// Found by type in Start; the jump and push paths dereference it without a null check.
    /// </summary>
    StopWatch stopWatch;


    private void OnEnable()
    {
        if (!Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdated))
        {
            Broadcaster.UpdateGameStates += OnGameStateUpdated;
        }


        inputActionAsset.FindActionMap("my action map").FindAction("Jump Action").performed += OnJumpAction;
        inputActionAsset.FindActionMap("my action map").FindAction("Shoot").performed += InvokeShot;

        // Push has no handler; FixedUpdate polls it with IsPressed every physics step.
        pushAction = inputActionAsset.FindActionMap("my action map").FindAction("Push Action");

    }





    private void Start()
    {
        stopWatch = FindAnyObjectByType<StopWatch>();
        coll = GetComponent<BoxCollider2D>();
    }

    private void OnGameStateUpdated(GameState.State _gs)
    {

        if (_gs.Equals(GameState.State.LEVEL1))
        {
            // Invoke finds the method by name, so the string must match MakeMovable exactly.
            Invoke("MakeMovable", 1.1f);
        }
        else
        {
            // Cancelling matters when the state leaves LEVEL1 within 1.1 s; otherwise the pending
            // call would still enable movement.
            CancelInvoke("MakeMovable");
            this.canMove = false;
        }

    }

    private void MakeMovable()
    {

        // Until this runs, the jump handler does nothing, because it also requires
        // canStartStopwatch.
        this.stopWatch.canStartStopwatch = true;
        this.canMove = true;
        this.isInitialPushActionBlocked = false;
    }

    private void InvokeShot(InputAction.CallbackContext context)
    {
        // Unity's overloaded comparison makes this != null false once the component is destroyed,
        // so a late callback does nothing.
        if (canMove && this != null)
        {
            // Shoot runs 0.05 s later and is looked up by name.
            Invoke("Shoot", 0.05f);
        }
    }

    private void OnJumpAction(InputAction.CallbackContext context)
    {
        if (canMove && stopWatch.canStartStopwatch)
        {


            stopWatch.StartStopWatch();


            // The impulse applies only while touching the Piste layer and moving right faster than
            // the threshold; with the default 1.0, an x velocity of 0.8 gives no jump.
            if (rb.IsTouchingLayers(LayerMask.GetMask("Piste")) && rb.linearVelocity.x > pushForwardVelocityThreshold)
            {
                jumpForceVector = new Vector2(0, jumpForce);
                rb.AddForce(jumpForceVector, ForceMode2D.Impulse);

            }



        }


    }



    //Shooting mechanics
    public void Shoot()
    {
        // An empty projectilesStack means no shot and no sound.
        if (storageBag.projectilesStack.Count > 0)
        {
            // Only the DILDO type spawns an object and consumes a HUD icon; any type still leaves
            // projectilesStack below.
            if (storageBag.projectilesStack.Peek().pType == Projectile.ProjectileType.DILDO)
            {
                GameObject temProjectileObj = Instantiate(dildoPrefab, this.transform.position + projectileOffset, this.transform.rotation, projectileParent);

                // The spawn point and the player's current velocity become the starting point and
                // launch velocity of the projectile's path.
                temProjectileObj.GetComponent<DildoBehaviour>().SetPlayerInfo(this.transform.position + projectileOffset, this.rb.linearVelocity);
                // The sprite is read from the front icon before that icon is dequeued and
                // destroyed below, so this order must be kept.
                temProjectileObj.GetComponent<SpriteRenderer>().sprite = storageBag.ammoIcons.Peek().GetComponent<Image>().sprite;


                //remove the Dildo GameObject for the Hud AmmoIcons Queue
                Destroy(storageBag.ammoIcons.Dequeue());

                //Rearrange HUD AmmoIconOrder
                arrangeAmmoIcons.RearrangeAmmoIconsOnHUD();
            }

            //remove Dildo from Stack
            storageBag.projectilesStack.Dequeue();


            audioSource.Play();



        }

    }



    void FixedUpdate()
    {
        // ClampMagnitude keeps direction and caps length each physics step, so (20,0) becomes
        // (15,0) with the default maxSpeed; rotation is held within ±maxRot degrees.
        rb.linearVelocity = Vector3.ClampMagnitude(rb.linearVelocity, maxSpeed);
        rb.rotation = Mathf.Clamp(rb.rotation, -maxRot, maxRot);

        // Any leftward motion stops the body entirely, including its vertical speed.
        if (rb.linearVelocity.x < 0)
        {

            rb.linearVelocity = Vector3.zero;
        }

        // A push can happen only at or below the threshold; faster than that, the walking
        // animation is switched off instead.
        if (rb.linearVelocity.x <= pushForwardVelocityThreshold)
        {
            if (pushAction.IsPressed())
            {
                if (canMove)
                {
                    // The stopwatch starts on the first push even when the Piste and block checks
                    // below stop the push itself.
                    if (!stopWatch.timerRunning)
                    {
                        stopWatch.StartStopWatch();
                    }

                    if (rb.IsTouchingLayers(LayerMask.GetMask("Piste")))
                    {
                        if (!isInitialPushActionBlocked)
                        {

                            // Velocity is set outright to forwardPushForce to the right, dropping
                            // any vertical part, and a force of twice the threshold is added; with
                            // the defaults that gives velocity (1,0) plus a force of 2.
                            rb.linearVelocity = Vector3.right * forwardPushForce;
                            rb.AddForce(Vector3.right * 2.0f * pushForwardVelocityThreshold);

                            animator.SetBool("WalkingBool", true);
                        }
                        else
                        {
                            Debug.Log("push action blocked");
                        }

                    }


                }
            }
        }
        else
        {
            // Reached whenever speed exceeds the threshold, whether or not push is held.
            animator.SetBool("WalkingBool", false);
        }


    }



    void SetDirectJumpBoolFalse()
    {
        animator.SetBool("DirectJump", false);

    }





    /// <summary>
    /// Detaching here as well as in OnDestroy keeps a disabled player from reacting to input or
    /// state changes.
    /// </summary>
    private void OnDisable()
    {
        inputActionAsset.FindActionMap("my action map").FindAction("Jump Action").performed -= OnJumpAction;
        inputActionAsset.FindActionMap("my action map").FindAction("Shoot").performed -= InvokeShot;

        if (Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdated))
        {
            Broadcaster.UpdateGameStates -= OnGameStateUpdated;
        }
    }

    private void OnDestroy()
    {
        inputActionAsset.FindActionMap("my action map").FindAction("Jump Action").performed -= OnJumpAction;
        inputActionAsset.FindActionMap("my action map").FindAction("Shoot").performed -= InvokeShot;


        if (Broadcaster.CheckIfAllreadySubscribed(OnGameStateUpdated))
        {
            Broadcaster.UpdateGameStates -= OnGameStateUpdated;
        }
    }
}
