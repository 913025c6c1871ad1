using UnityEngine;

//Attachted to player gameobject
public class PlayerWalking : MonoBehaviour
{
    public float speedLimit = 0.1f;
    PlayerStop myPlayerStop;
    isPlayerGrounded myisPlayerGrounded;
    Animator am;
    Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        myPlayerStop = GetComponent<PlayerStop>();
        myisPlayerGrounded = GetComponent<isPlayerGrounded>();
        am = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        am.SetBool("WalkingBool", false);

    }

    // Update is called once per frame
    void Update()
    {
        // The speed is scaled by the frame time here, so the walking limit depends on the frame
        // rate.
        if (Input.GetAxis("Vertical") > 0 && rb.linearVelocity.x * Time.deltaTime < speedLimit && myisPlayerGrounded.isGrounded)
        {
            am.SetBool("WalkingBool", true);
        }
        else
        {
            am.SetBool("WalkingBool", false);
        }
    }
}
