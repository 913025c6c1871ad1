using UnityEngine;

//Attachted to player gameobject
public class PlayerStop : MonoBehaviour
{
    Rigidbody2D rb;
    Vector3 speed = new Vector3(0, 0, 0);
    /// <summary>
    /// 0.3 is used as the "stopped" limit, since the x velocity never settles at exactly zero.
    /// </summary>
    Vector3 standStillLimit = new Vector3(0.3f, 0.1f, 0.1f);//linearvelocity never reaches exactly 0,0,0 - it gets near 0 values and becomes negative because of the collider ... this way it is evaluatable
    Animator am;
    // Start is called before the first frame update
    float posX = 7f;

    void Start()
    {
        am = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        speed = rb.linearVelocity;
        // The stand-still pose shows only before x position 7, so a stop later on the slope does
        // not trigger it.
        if (speed.x < standStillLimit.x && transform.position.x < posX)
        {
            am.SetBool("StandStillBool", true);
        }
        else
        {
            am.SetBool("StandStillBool", false);
        }
    }
}
