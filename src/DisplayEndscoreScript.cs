/*
 * Reads the stored Score from PlayerPrefs when the scene starts and fills three text fields with a
 * label, the number and a remark chosen by score band.
 */
using TMPro;
using UnityEngine;

public class DisplayEndscoreScript : MonoBehaviour
{
    public TextMeshProUGUI myTextMesh01;
    public TextMeshProUGUI myTextMesh02;
    public TextMeshProUGUI myTextMesh03;

    int endscreenScore;
    // Start is called before the first frame update
    void Start()
    {

        // GetInt returns 0 when no Score key exists, which falls into the lowest band.
        endscreenScore = PlayerPrefs.GetInt("Score");

        // The bands are below 5, 5 to 14, and 15 or more, so 14 gets the middle remark and 15 the
        // top one.
        if (endscreenScore < 5)
        {
            myTextMesh01.text = "CLONKS:";
            myTextMesh02.text = endscreenScore.ToString();
            myTextMesh03.text = " ... need some more practice.";
        }

        if (endscreenScore >= 5 && endscreenScore < 15)
        {
            myTextMesh01.text = "CLONKS:";
            myTextMesh02.text = endscreenScore.ToString();
            myTextMesh03.text = " ... quite reasonable.";
        }
        if (endscreenScore >= 15)
        {
            myTextMesh01.text = "CLONKS:";
            myTextMesh02.text = endscreenScore.ToString();
            myTextMesh03.text = " ... that´s just so sick, dude.";
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
