using UnityEngine;
using UnityEngine.SceneManagement;


public class Endscreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // GetKey stays true while the key is held, so these checks fire every frame.
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }

        if (Input.GetKey("return"))
        {
            SceneManager.LoadScene("Level 01");
        }

    }

    public void PlayThisSickGameAgain()
    {
        SceneManager.LoadScene("Level 01");
    }

    public void QuitThisStupidGame()
    {
        Application.Quit();

    }





}
