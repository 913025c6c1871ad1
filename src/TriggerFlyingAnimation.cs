using UnityEngine;

public class TriggerFlyingAnimation : MonoBehaviour
{

    Animator am;
    isPlayerGrounded myisPlayerGrounded;

    void Start()
    {
        am = GetComponent<Animator>();
        myisPlayerGrounded = GetComponent<isPlayerGrounded>();
    }

    void Update()
    {
        // Mirrors ground state each frame, as isPlayerGrounded sets it on contact.
        if (myisPlayerGrounded.isGrounded == false)
        {
            am.SetBool("flyingBool", true);

        }
        else { am.SetBool("flyingBool", false); }
    }
}
