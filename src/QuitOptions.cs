using UnityEngine;

public class QuitOptions : MonoBehaviour
{

    public bool ESCQuitsGame = true;

    // Update is called once per frame
    void Update()
    {
        // Quits only in a built player; in the editor the call does nothing.
        if (Input.GetKeyDown(KeyCode.Escape) && ESCQuitsGame)
        {
            Application.Quit();
        }

    }
}
