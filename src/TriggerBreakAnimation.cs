/*
 * Sets the animator's BreakBool each frame: true only while vertical input is negative, the
 * isPlayerGrounded component reports ground and horizontal velocity exceeds 0.01, false otherwise.
 */
using UnityEngine;

public class TriggerBreakAnimation : MonoBehaviour
{
    Animator am;
    isPlayerGrounded myisPlayerGrounded;
    bool isBreaking;
    Rigidbody2D rb;

    void Start()
    {
        am = GetComponent<Animator>();
        myisPlayerGrounded = GetComponent<isPlayerGrounded>();
        isBreaking = false;
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // Moving left or nearly standing still (x at most 0.01) never counts as braking.
        if (Input.GetAxis("Vertical") < 0 && myisPlayerGrounded.isGrounded && rb.linearVelocity.x > 0.01f)
        {
            isBreaking = true;
        }
        else
        {
            isBreaking = false;
        }

        if (isBreaking == true)
        {
            am.SetBool("BreakBool", true);

        }


        if (isBreaking == false)
        {
            am.SetBool("BreakBool", false);
        }
    }
}
