/*
 * A coroutine writes the current frame rate to the HUD text every 0.1 s; clearing
 * showsFramerateOnHUD stops it, and setting it again does not restart it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using TMPro;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class Framerate : MonoBehaviour
{
    public TextMeshProUGUI textMesh;

    public bool showsFramerateOnHUD = true;

    private IEnumerator ShowFramerateOnHUD()
    {
        for (; ; )
        {
            // Uses the single frame the coroutine resumes in; a 0.02 s frame shows "50 fps".
            textMesh.text = (1f/Time.deltaTime).ToString("0") + " fps";

            yield return new WaitForSeconds(.1f);
        }
    }

    private void Start()
    {
        StartCoroutine(ShowFramerateOnHUD());
    }

    private void Update()
    {
        if (!showsFramerateOnHUD)
        {
            StopAllCoroutines();
        }
    }
}
