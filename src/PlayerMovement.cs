/*
 * Controls the player's horizontal speed from the vertical input axis by adding frame-scaled
 * forces to its Rigidbody2D.
 */
using UnityEngine;

//Attachted to player gameobject
public class PlayerMovement : MonoBehaviour
{
    Rigidbody2D rb;
    Animator am;
    isPlayerGrounded myisPlayerGrounded;

    public Vector2 brakeForce = new Vector2(-650, 0);
    public Vector2 rbForcePush = new(90, 0);
    public float definedSpeed = 3;
    // Start is called before the first frame update

    public Vector2 rbForceStanding = new(150, 0);
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        myisPlayerGrounded = GetComponent<isPlayerGrounded>();
        am = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Down input brakes only while the player is moving right and is grounded.
        if (rb.linearVelocity.x > 0 && Input.GetAxis("Vertical") < 0 && myisPlayerGrounded.isGrounded)
        {
            rb.AddForce(brakeForce * Time.deltaTime);
        }

        // Below definedSpeed, Up pushes with rbForceStanding scaled by |vx|/4 + 1, e.g. 1.5 times
        // at vx 2. Above definedSpeed + 0.5, Up applies rbForcePush instead, and between the two
        // no push is added.
        if (Input.GetAxis("Vertical") > 0 && rb.linearVelocity.x < definedSpeed)
        {
            rb.AddForce(rbForceStanding * Time.deltaTime * (Mathf.Abs(rb.linearVelocity.x) / 4 + 1));
        }
        else if (Input.GetAxis("Vertical") > 0 && rb.linearVelocity.x > definedSpeed + 0.5f)
        {
            rb.AddForce(rbForcePush * Time.deltaTime);
        }
    }

}
