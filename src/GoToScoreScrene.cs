using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToScoreScrene : MonoBehaviour
{

    /// <summary>
    /// When the player's x passes this value, or Escape is held, the scene named in loadScene is
    /// loaded.
    /// </summary>
    public float endOfMap = 675;  // position of the right end of the Level 02 which is supposed to be the finish line. After the player reaches this point on the X axis the Score Screen pops up.

    private int realtimeClonkCount = 1;
    private ClonkCount myClonkCount;
    private GameObject myClonkParent;
    public string loadScene;


    // Start is called before the first frame update
    public void Start()
    {
        
        // Requires an object named ClonkParent with a ClonkCount component.
        myClonkParent = GameObject.Find("ClonkParent");
        myClonkCount = myClonkParent.GetComponent<ClonkCount>();
    }

    // Update is called once per frame
    public void Update()
    {
        realtimeClonkCount = myClonkCount.globalClonkCount;


        if (transform.position.x > endOfMap || Input.GetKey("escape"))
        {
            // The count is stored before loading so the next scene can read "Score".
            PlayerPrefs.SetInt("Score", realtimeClonkCount);

            // Only these three values trigger a load. Any other loadScene value still writes the
            // score every frame but never leaves the scene.
            if (loadScene =="ScoreScene"){
                SceneManager.LoadScene("ScoreScene");
            }
            else if(loadScene =="Level02"){
                SceneManager.LoadScene("Level 02");
            }
            else if(loadScene =="Level03"){
                SceneManager.LoadScene("Level 03");
            }
        }



    }
}
