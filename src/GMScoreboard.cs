/*
 * Sends a player's score to an online scoreboard service and then, whether posting is switched
 * off, succeeds or fails, loads the Start Screen scene four seconds later.
 */
using UnityEngine;
using UnityEngine.Networking;

using UnityEngine.SceneManagement;

public class GMScoreboard : MonoBehaviour
{
    public string gMScoreBoardID;
    public string gMScoreBoardAddress = "https://gmscoreboard-2021-backend-nodejs-9hpr6.ondigitalocean.app";
    public bool setsScoreEntry = true;
    public async void SetScoreEntry(string playerName, float score)
    {

        if (!setsScoreEntry)
        {

            Debug.Log("setsScoreEntry : false");
        }
        else
        {

            // The score is scaled by 1000 and truncated to an int, so 12.3456 is sent as 12345.
            score *= 1000;


            int scoreInt = (int)score;


            // The player name is URL-escaped, and null is sent as an empty name; the board id and
            // address go in unescaped.
            using var webRequest = new UnityWebRequest(gMScoreBoardAddress + "/api/set-score/?tagid=" + gMScoreBoardID + "&player=" + UnityWebRequest.EscapeURL(playerName ?? string.Empty) + "&score=" + scoreInt);

            try
            {
                await webRequest.SendWebRequest();

                Debug.Log("SetScoreEntry executed eigentlich");

            }
            catch (System.Exception e)
            {
                // Errors from the send are only logged and do not prevent the scene change below.
                Debug.Log("catching exception");
                Debug.Log(e);
            }
        }

        // Runs after the send has finished or failed, since the method awaits it first.
        Invoke("LoadStartScreen", 4.0f);




    }



    public void LoadStartScreen()
    {
        SceneManager.LoadScene("Start Screen");


    }




}
