/*
 * Moves a fired projectile along a path computed from the player's position and velocity at
 * launch, spins it, and removes it once no camera renders it. SetPlayerInfo has to be called
 * before the first physics step; otherwise the path starts at the origin with zero velocity. The
 * first contact turns its collider off.
 */
using UnityEngine;

public class DildoBehaviour : MonoBehaviour
{
    Rigidbody2D rb;


    CircleCollider2D coll;
    public bool rotating = true;
    public bool getsFired = true;
    public bool destroyWhenInvisible = true;

    public float rotationSpeed = 700f;
    float rotationDeg;

    public float projectileSpeed = 0.2f;

    public float gravity = -9.81f;
    public float maxDownVelocity = 10f;

    //trajectory based on artilleries initial firing force and angle
    Vector2 initPlayerPosition = Vector2.zero;
    Vector2 playerInitVelocity = Vector2.zero;

    Vector2 trajectory = Vector2.zero;
    float time;



    // Start is called before the first frame update
    void Start()
    {

        rb = GetComponent<Rigidbody2D>();
        rend = GetComponent<Renderer>();
        coll = GetComponent<CircleCollider2D>();


        if (destroyWhenInvisible)
        {
            // The check first runs after one second and then once a second, so an object can
            // linger up to a second after leaving view.
            InvokeRepeating("DestroyWhenInvisible", 1f, 1f);
        }
    }

    public void SetPlayerInfo(Vector2 _playerPosition, Vector2 _playerVelocity)
    {
        playerInitVelocity = _playerVelocity;
        initPlayerPosition = _playerPosition;

    }

    void Update()
    {





    }


    Renderer rend;


    void DestroyWhenInvisible()
    {
        if (!rend.isVisible)
        {

            Destroy(this.gameObject);
        }
    }


    void FixedUpdate()
    {

        if (rotating)
        {

            if (rotationDeg < 360.0f)
            {
                // The angle falls by rotationSpeed per second, which is 14 degrees per step with
                // the default 700 and a 0.02 s physics step.
                rotationDeg = rotationDeg - rotationSpeed * Time.fixedDeltaTime;
            }
            else
            {
                rotationDeg = 0.0f;
            }

            rb.MoveRotation(rotationDeg);

        }

        //controlling the trajectory
        time += Time.fixedDeltaTime;
        // The offset grows each step by the launch velocity times the step, plus projectileSpeed
        // along the launch direction, plus a gravity term in elapsed time squared; after one 0.02
        // s step that term is 0.5 × −9.81 × 0.0004 ≈ −0.002.
        trajectory.x += playerInitVelocity.x * Time.fixedDeltaTime;
        trajectory.y += playerInitVelocity.y * Time.fixedDeltaTime;

        trajectory += playerInitVelocity.normalized * projectileSpeed;

        trajectory.y += 0.5f * gravity * Mathf.Pow(time, 2.0f);

        if (getsFired)
        {
            // With getsFired off, the offset still accumulates, but the body is not moved by it.
            rb.MovePosition(initPlayerPosition + trajectory);
        }

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the first contact is handled here, because the collider is off afterwards.
        coll.enabled = false;
    }
}
