/*
 * Moves the Rigidbody2D's centre of mass one unit below its origin at Start. After that, only
 * while the player is in the air, the horizontal axis spins the player about the world z-axis at
 * lenkempfindlichkeit degrees per second, with right input turning clockwise.
 */
using UnityEngine;

//Attachted to player gameobject
public class PlayerRotation : MonoBehaviour
{


    Rigidbody2D myRigidbody2D;
    Vector2 MassCenter = new Vector2(0, -1);
    float lenkempfindlichkeit = 300;
    isPlayerGrounded myisPlayerGrounded;



    // Start is called before the first frame update
    void Start()
    {
        myRigidbody2D = GetComponent<Rigidbody2D>();
        myRigidbody2D.centerOfMass = MassCenter;

        myisPlayerGrounded = GetComponent<isPlayerGrounded>();
    }


    void FixedUpdate()
    {
        if (myisPlayerGrounded.isGrounded == false)
        {
            transform.Rotate(0, 0, -Input.GetAxis("Horizontal") * lenkempfindlichkeit * Time.deltaTime, Space.World);
        }
    }
}
