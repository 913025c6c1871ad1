using TMPro;
using UnityEngine;

public class ClonkScoreForHUD : MonoBehaviour
{
    GameObject ClonkParent;

    public ClonkCount myClonkCount;

    public TextMeshProUGUI hudScore;

    public Animator amBell;
    public Animator amCount;

    private int countUp1;
    private int countUp2;

    // Start is called before the first frame update
    void Start()
    {
        ClonkParent = GameObject.Find("ClonkParent");
        myClonkCount = ClonkParent.GetComponent<ClonkCount>();

        amBell.SetBool("HUDBellAnimationTriggerBool", false);
        amCount.SetBool("HUDCountAnimationTriggerBool", false);
    }

    // Update is called once per frame
    void Update()
    {
        countUp2 = myClonkCount.globalClonkCount;

        if (countUp2 > countUp1)
        {
            // The bell and count animations stay on only for frames where the hit count went up.
            amBell.SetBool("HUDBellAnimationTriggerBool", true);
        }
        else
        {
            amBell.SetBool("HUDBellAnimationTriggerBool", false);
        }

        if (countUp2 > countUp1)
        {
            amCount.SetBool("HUDCountAnimationTriggerBool", true);
        }
        else
        {
            amCount.SetBool("HUDCountAnimationTriggerBool", false);

        }



        hudScore.text = myClonkCount.globalClonkCount.ToString();

        // Stores this frame's count so the next frame can detect an increase.
        countUp1 = myClonkCount.globalClonkCount;


    }
}
