/*
 * When the player hits this circle collider, the collider is disabled so the hit counts once,
 * SkierHit.Die runs on the parent, and the player gets an impulse up and right with rotation
 * frozen for 0.2 s.
 */
using UnityEngine;

public class HelmetTrigger : MonoBehaviour
{
    public float helmetUpForce = 1;
    public float helmetRightForce = 1;

    private CircleCollider2D coll;
    private SkierHit skierHit;
    private Rigidbody2D playerRb;



    // Start is called before the first frame update
    void Start()
    {
        coll = GetComponent<CircleCollider2D>();
        skierHit = GetComponentInParent<SkierHit>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "PlayerTag")
        {
            coll.enabled = false;
            skierHit.Die(collision.gameObject);

            playerRb = collision.gameObject.GetComponent<Rigidbody2D>();
            playerRb.freezeRotation = true;
            // X is the rightward and Y the upward impulse, both 1 by default.
            playerRb.AddForce(new Vector2(helmetRightForce, helmetUpForce), ForceMode2D.Impulse);
            // Invoke looks the method up by name, so renaming UnfreezePlayerRb breaks this call.
            Invoke("UnfreezePlayerRb", 0.2f);
        }
    }

    void UnfreezePlayerRb()
    {
        playerRb.freezeRotation = false;
    }
}
