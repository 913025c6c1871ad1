/*
 * Blinks the text between normalColor and flashyColor every flashDuration seconds while flashing
 * is on and the text is enabled. EntryTextEditor switches flashing per slot and calls
 * PauseFlashingWhileScrolling after each scroll.
 */
using UnityEngine;
using TMPro;

public class LetterFlasher : MonoBehaviour
{
    enum CurrentColor
    {
        NORMAL,
        FLASHY
    }

    TextMeshProUGUI textMesh;
    public float flashDuration = 0.2f;
    public Color normalColor = Color.white;
    public Color flashyColor = Color.white;

    bool isFlashing = false;
    float flashCounter = 0f;

    // Start is called before the first frame update
    void Start()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
        // Replaces the inspector value with the text's current colour, so stopping the flash
        // restores the starting colour.
        normalColor = textMesh.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (textMesh.enabled == true && isFlashing == true)
        {
            // Time accumulates until it reaches flashDuration; then the counter resets and the
            // colour flips once.
            if (flashCounter < flashDuration) 
            {
                flashCounter += Time.deltaTime;
            } 
            
            else 
            {
                flashCounter = 0f;
                if (textMesh.color == normalColor)
                {
                    textMesh.color = flashyColor;
                } 
                
                else if(textMesh.color == flashyColor)
                {
                    textMesh.color = normalColor;
                }
            }
        }
    }

    public void SetIsFlashing(bool isFlashing)
    {
        this.isFlashing = isFlashing;
        if (isFlashing == false)  //sets the color of the current letter to normalColor
        {
            textMesh.color = normalColor;
        }
        
    }

    public void PauseFlashingWhileScrolling()
    {
        textMesh.color = normalColor;
        // The negative start delays the next flip: with the default 0.2 s it comes about 0.6 s
        // later.
        flashCounter = -0.4f;
    }
}
