/*
 * On contact with ground, turns the body kinematic and its circle collider into a trigger, so
 * forces no longer move it and it stops colliding solidly.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class triggerTrigger : MonoBehaviour
{
	CircleCollider2D col;
	Rigidbody2D rb;



	// Start is called before the first frame update
	void Start()
    {
		col = GetComponent<CircleCollider2D>();
		rb = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.tag == "groundTag")
		{
            rb.bodyType = RigidbodyType2D.Kinematic;
            col.isTrigger = true;
		}
    }


}
