/*
 * Makes a skier react to collisions. A hit by an object tagged projectileTag, when diesWhenHit is
 * set, runs Die: the skier tumbles off with an impulse and spin, plays the bell animation and
 * sound, adds to the shared ClonkCount, spawns a bonus object and asks the StopWatch to subtract
 * its bonus. Player contact plays the animation and later changes layer; ground contact puts the
 * body to sleep.
 */
using System.IO.Compression;
using TMPro;
using UnityEngine;

public class SkierHit : MonoBehaviour
{
    public Animator BellAnimation;
    public bool diesWhenHit = true;
    public float impulseStrength = 0.1f;
    public float torquesStrength = 1000f;
    public string projectileTag = "Projectile";
    public BoxCollider2D myBoxCollider2D01;
    public BoxCollider2D myBoxCollider2D02;
    public BoxCollider2D myBoxCollider2D03;
    public CapsuleCollider2D myCapsuleCollider2D;
    public CircleCollider2D myCircleCollider2D;



    bool isClonkCountUpdated;
    public bool hasBeenClonked;

    public float TimeBeforeSiEndlichSchleicht = 1f;
    public bool spawnsBonusSecGameObject = true;

    public GameObject bonusSecGameObject;

    // Get References
    StopWatch stopWatch;
    ClonkCount myClonkCount;
    AudioSource audioSource;
    GameObject myClonkParent;
    Rigidbody2D rb;
    private HelmetTrigger helmetTrigger;

    // Start is called before the first frame update
    void Start()
    {
        stopWatch = GameObject.Find("Timer TMP").GetComponent<StopWatch>();
        try
        {
            // GetComponentInChildren returns null rather than throwing when nothing is found, so
            // the null check is what reports the missing trigger.
            helmetTrigger = GetComponentInChildren<HelmetTrigger>();
            if(helmetTrigger == null)
            {
                Debug.Log(name + "no helmet Trigger");
            }
        }
        catch
        {
            Debug.Log(name + "no helmet Trigger");
        }

        myClonkParent = GameObject.Find("ClonkParent");
        myClonkCount = myClonkParent.GetComponent<ClonkCount>();
        audioSource = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void IncreaseGlobalClonkCount()
    {



        // Holding Nosegrab at the hit adds 2 instead of 1; both branches set isClonkCountUpdated,
        // so only the first call per skier counts.
        if (!isClonkCountUpdated && !Input.GetButton("Nosegrab"))
        {
            myClonkCount.globalClonkCount += 1;
            isClonkCountUpdated = true;
        }
        if (!isClonkCountUpdated && Input.GetButton("Nosegrab"))
        {
            myClonkCount.globalClonkCount += 2;
            isClonkCountUpdated = true ;
        }
    }

    public void Die(GameObject projectile)
    {

        gameObject.layer = LayerMask.NameToLayer("Empty Space");

        rb.constraints = RigidbodyConstraints2D.None;


        var ImpulseDirection = new Vector2(Random.value, Random.value);
        ImpulseDirection.Normalize();
        ImpulseDirection *= projectile.GetComponent<Rigidbody2D>().linearVelocity;
        // The push is impulseStrength / 10, 0.01 by default; the spin is 0.5 + Random.value / 4 *
        // torquesStrength / 10, between 0.5 and 25.5 with the default 1000.
        rb.AddForce(Vector3.right * impulseStrength / 10, ForceMode2D.Impulse);
        rb.AddTorque(0.5f + Random.value / 4 * torquesStrength / 10, ForceMode2D.Impulse);
        BellAnimation.SetBool("HitSidewaysBool", true);
        IncreaseGlobalClonkCount();
        SpawnBonusSecGameObject();
        stopWatch.SubtractTimeBonus();
        audioSource.pitch = 1;
        audioSource.volume = 1;
        audioSource.Play();


    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any non-ground contact, including the hits handled below, disables the child helmet
        // trigger.
        if(collision.collider.tag != "groundTag" && helmetTrigger != null)
        {
            helmetTrigger.enabled = false;
            helmetTrigger.gameObject.SetActive(false);
        }
        if (collision.gameObject.tag == projectileTag && diesWhenHit == true)
        {
            Die(collision.gameObject);
        }
        if (collision.gameObject.tag == "PlayerTag") 
        {
            BellAnimation.SetBool("HitSidewaysBool", true);
            // Invoke finds PushIntoEmptySpaceLayer by name, so renaming that method breaks this
            // delayed call without a compile error.
            Invoke("PushIntoEmptySpaceLayer", TimeBeforeSiEndlichSchleicht);
        }
        if(collision.gameObject.tag == "groundTag")
        {
            // A grounded skier stops being simulated until a collision or force wakes it.
            rb.Sleep();
        }


    }
    void PushIntoEmptySpaceLayer()
    {
        gameObject.layer = LayerMask.NameToLayer("Empty Space");
    }

    void SpawnBonusSecGameObject()
    {
        Debug.Log("this fucking transform.position" + transform.position);
        Instantiate(bonusSecGameObject, transform.position, Quaternion.identity);
    }

}
