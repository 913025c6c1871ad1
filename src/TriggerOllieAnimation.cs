/*
 * Drives crouch and ollie animator flags from the Jump button each frame: CrouchBool while it is
 * held, and ollieBool for the single frame it is released, which also clears CrouchBool.
 */
using UnityEngine;

public class TriggerOllieAnimation : MonoBehaviour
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
        if (Input.GetButton("Jump"))
        {
            am.SetBool("CrouchBool", true);

        }
        else { am.SetBool("CrouchBool", false); }

        if(Input.GetButtonUp("Jump"))
        {
            am.SetBool("ollieBool", true);
            am.SetBool("CrouchBool", false);
        }
        else { am.SetBool("ollieBool", false); }


      
    }
}
