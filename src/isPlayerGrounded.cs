using UnityEngine;

/// <summary>
/// Tracks ground contact by collisions with objects tagged "groundTag".
/// </summary>
public class isPlayerGrounded : MonoBehaviour
{
    Animator am;

    public bool isGrounded;
    int groundContacts;
    
    void Start()
    {
        am = GetComponent<Animator>();
    }

 
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag =="groundTag")
        {
            groundContacts++;
            isGrounded = true;
            // Clears flyingBool on landing; TriggerFlyingAnimation mirrors the same each frame.
            am.SetBool("flyingBool", false);
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "groundTag")
        {
            // Still grounded while another ground collider touches.
            groundContacts--;
            isGrounded = groundContacts > 0;
            am.SetBool("flyingBool", !isGrounded);
        }
    }

}
