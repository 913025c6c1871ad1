/*
 * Copies ClonkCount.globalClonkCount into a HUD text every frame and holds the bell and count
 * animator flags true only for a frame in which the count rose.
 */
using TMPro;
using UnityEngine;

public class ClonkScoreForHUD : MonoBehaviour
{
    GameObject ClonkParent;

    public ClonkCount myClonkCount;

    public TextMeshProUGUI hudScore;

    public Animator amBell;
    public Animator amCount;

    private int previousCount;
    private int currentCount;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any count assigned in the Inspector with the one on the object named
        // ClonkParent; without such an object, Start throws.
        ClonkParent = GameObject.Find("ClonkParent");
        myClonkCount = ClonkParent.GetComponent<ClonkCount>();

        amBell.SetBool("HUDBellAnimationTriggerBool", false);
        amCount.SetBool("HUDCountAnimationTriggerBool", false);
    }

    // Update is called once per frame
    void Update()
    {
        currentCount = myClonkCount.globalClonkCount;

        // For example, a count of 3 last frame and 4 now sets both flags for this frame, and on
        // the next frame 4 is not above 4, so they drop back.
        if (currentCount > previousCount)
        {
            amBell.SetBool("HUDBellAnimationTriggerBool", true);
        }
        else
        {
            amBell.SetBool("HUDBellAnimationTriggerBool", false);
        }

        if (currentCount > previousCount)
        {
            amCount.SetBool("HUDCountAnimationTriggerBool", true);
        }
        else
        {
            amCount.SetBool("HUDCountAnimationTriggerBool", false);

        }



        hudScore.text = myClonkCount.globalClonkCount.ToString();

        previousCount = myClonkCount.globalClonkCount;


    }
}
