using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToLawinensprengung : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Reaching x beyond 675 loads the given scene, and this check runs again every frame until
        // the load happens.
        if (transform.position.x > 675f)
        {
            SceneManager.LoadScene("firstPictureLevenjerz");
        }
    }
}
