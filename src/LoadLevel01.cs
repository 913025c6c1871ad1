/*
 * Title screen: escape quits at any time; after a 5 s wait, any key sets the animator bool, shows
 * the loading text and starts a 0.01 s wait, after which "Level 01" is loaded. Keys are polled in
 * FixedUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevel01 : MonoBehaviour
{
    public Text lo;
    public Animator am;

    private bool corouEnd = false;
    private bool miniCorouEnd = false;

    void Start()
    {
        lo.enabled = false;
        corouEnd=false;
        miniCorouEnd=false;
        StartCoroutine(Corou());

    }

    IEnumerator Corou()
    {
        yield return new WaitForSeconds(5);
        corouEnd = true;
       
    }

    IEnumerator MiniCorou()
    {
        yield return new WaitForSeconds(.01f);
        miniCorouEnd = true;
        
        
       
    }

    void FixedUpdate()
    {
        if(Input.GetKey("escape"))
        {
            Application.Quit();
        }


        // Checked before the key test, so the load happens in a later fixed step than the key
        // press.
        if(miniCorouEnd == true)
        {
            SceneManager.LoadScene("Level 01");
        }



        // While a key stays held after the wait, each fixed step starts another MiniCorou until
        // the scene loads.
        if (Input.anyKey && corouEnd==true)
        {
            am.SetBool("noMorePressKeyText", true);
            lo.enabled = true;
            StartCoroutine(MiniCorou());
        }
    }





}
