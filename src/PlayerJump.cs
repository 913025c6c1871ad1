/*
 * Gives the assigned Rigidbody2D an upward impulse when Jump is pressed on the ground, with a
 * cooldown so jumps come at least 0.2 seconds apart. Each Update adds the frame time to the
 * counter and compares it with the threshold. Each jump resets the counter to 0, and the logging
 * around it reports whether the cooldown has passed.
 */
using UnityEngine;


//Attachted to player gameobject
public class PlayerJump : MonoBehaviour
{

    isPlayerGrounded myisPlayerGrounded;
    float counterToDeltaTimeBeforeNextAddForce;
    float deltaTimeThresholdBeforeNextAddForce = 0.2f;
    bool jumpIsPossible_timewise_LogSent;

    public Rigidbody2D rb;
    public float jumpForce = 250;

    // Start is called before the first frame update
    void Start()
    {
        myisPlayerGrounded = GetComponent<isPlayerGrounded>();
    }

    // Update is called once per frame
    void Update()
    {
        if (jumpIsPossible_timewise_LogSent == false)
        {
            if (counterToDeltaTimeBeforeNextAddForce > deltaTimeThresholdBeforeNextAddForce)
            {
                Debug.Log("JumpIsPossible_timewise");
            }
            else if (counterToDeltaTimeBeforeNextAddForce <= deltaTimeThresholdBeforeNextAddForce)
            {
                Debug.Log("JumpIsNOTPossible_timewise");
            }
        }
        Debug.Log("counterToDeltaTimeThresholdBeforeNextAddForce" + counterToDeltaTimeBeforeNextAddForce);
        // The cooldown grows by the frame time.
        counterToDeltaTimeBeforeNextAddForce += Time.deltaTime;


        // All three conditions must hold in the same frame: the cooldown has passed, Jump was
        // pressed this frame, and the player is grounded; e.g. a press 0.15 s after the last jump
        // is ignored.
        if (counterToDeltaTimeBeforeNextAddForce > deltaTimeThresholdBeforeNextAddForce && Input.GetButtonDown("Jump") && myisPlayerGrounded.isGrounded)
        {
            counterToDeltaTimeBeforeNextAddForce = 0;
            rb.AddForce(Vector3.up * jumpForce, ForceMode2D.Impulse);
        }


    }

    void FixedUpdate()
    {


    }
}
