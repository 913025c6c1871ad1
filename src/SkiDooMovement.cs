using UnityEngine;

public class SkiDooMovement : MonoBehaviour
{
    public Rigidbody2D rb;
    public Vector3 forwardForce;
    public float maxSpeed;


    private PolygonCollider2D pc2D;
    public GameObject gameObjectPlayer;

    /// <summary>
    /// The lowercase name means Unity never calls this method, so pc2D stays unset.
    /// </summary>
    void start()
    {
        pc2D = GetComponent<PolygonCollider2D>();
    }

    /// <summary>
    /// Takes a 3D Collision, so 2D physics contacts never reach it.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("collision happened");
    }

    void Update()
    {
        // Above maxSpeed no push is applied; the empty AddForce stays because of the x-velocity
        // lock noted beside it.
        if (rb.linearVelocity.x > maxSpeed)
        {
            rb.AddForce(new Vector3(0, 0, 0)); //workaround - without this, the boat with player is locked in value 9 for the x velocity component in rb-physics
            return;
        }
        rb.AddForce(forwardForce * Time.deltaTime);

    }
}
