/*
 * Maps three held grab buttons to Animator bools while the player is in the air. Start clears all
 * three bools. Each frame, a bool is true only while its button is held and the sibling
 * isPlayerGrounded component reports not grounded. Landing or releasing the button therefore drops
 * that pose in the same frame.
 */
using UnityEngine;

public class PlayerBackflipSimpleGrab : MonoBehaviour
{
    Animator am;
    isPlayerGrounded myisPlayerGrounded;
    // Start is called before the first frame update

    void Start()
    {
        am = GetComponent<Animator>();
        myisPlayerGrounded = GetComponent<isPlayerGrounded>();
        am.SetBool("MelonBool", false);
        am.SetBool("MethodBool", false);
        am.SetBool("NoseBool", false);

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("Melon") && myisPlayerGrounded.isGrounded == false)
        {
            am.SetBool("MelonBool", true);

        }
        else
        {

            am.SetBool("MelonBool", false);
        }

        if (Input.GetButton("Method") && myisPlayerGrounded.isGrounded == false)
        {
            am.SetBool("MethodBool", true);

        }
        else
        {

            am.SetBool("MethodBool", false);
        }

        if (Input.GetButton("Nosegrab") && myisPlayerGrounded.isGrounded == false)
        {
            am.SetBool("NoseBool", true);

        }
        else
        {

            am.SetBool("NoseBool", false);
        }
    }
}
