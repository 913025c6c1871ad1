/*
 * Polls an online scoreboard every four seconds, parses the JSON reply with JsonUtility into the
 * nested serializable classes, and writes a numbered ranking to a TextMeshPro field. Each poll
 * builds its URL from the board id and numberOfScores. A successful reply replaces the cached
 * response before the text is rebuilt.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.Net.Http;
using TMPro;
using System.Text;
using System.Globalization;

public class GMScoreboardReader : MonoBehaviour
{
    public string gMScoreBoardID;
    public string gMScoreBoardAddress = "https://gmscoreboard-2021-backend-nodejs-9hpr6.ondigitalocean.app";

    public int numberOfScores;

    public TextMeshProUGUI tmPro;

    DeserializedGMResponse deserializedGMResponse;



    public void Start()
    {
        // The first poll comes after four seconds and then repeats every four seconds, with the
        // method found by name.
        InvokeRepeating("ReadGMScoreboard", 4.0f, 4.0f);

    }


    public async void ReadGMScoreboard()
    {
        //this is how fetch is possible asynchronously 

        string url = gMScoreBoardAddress + "/api/get-scores/?tagid=" + gMScoreBoardID + "&num=" + numberOfScores.ToString();

        using HttpClient client = new HttpClient();

        string responseBody;

        // On any failure the previously deserialized response is kept and shown again; before the
        // first success there is none, and nothing is shown.
        try

        {
            HttpResponseMessage response = await client.GetAsync(url);
            // A non-success status throws here and lands in the catch like a network error.
            response.EnsureSuccessStatusCode();
            responseBody = await response.Content.ReadAsStringAsync();
            deserializedGMResponse = DeserializeGMScoreboardResponse(responseBody);



        }

        catch (System.Exception e)
        {

            Debug.Log(e);
        }


        if (deserializedGMResponse != null)
        {
            UpdateTMPro(deserializedGMResponse);
        }

    }


    public DeserializedGMResponse DeserializeGMScoreboardResponse(string json)
    {
        // JsonUtility fills the public fields by matching JSON key names; absent keys leave their
        // fields at default values.
        return JsonUtility.FromJson<DeserializedGMResponse>(json);


    }



    public void UpdateTMPro(DeserializedGMResponse scoreboard)
    {


        Debug.Log("scoreboard.status" + scoreboard.status);
        Debug.Log("scoreboard.message" + scoreboard.message);
        Debug.Log("scoreboard.type" + scoreboard.type);

        // Throws if the response has no scores array.
        Debug.Log("scoreboard.scores.Length" + scoreboard.scores.Length);

        foreach (DeserializedScore score in scoreboard.scores)
        {

            Debug.Log("ENTRY: player: " + score.player + " score: " + score.score);
        }

        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < scoreboard.scores.Length; i++)
        {


            // Entries are numbered from 1 in array order.
            sb.Append((i + 1).ToString() + ": ");
            sb.Append(scoreboard.scores[i].player);
            sb.Append(" - ");

            // Scores arrive as strings; int.Parse throws on anything that is not a whole number,
            // and this call sits outside the try in ReadGMScoreboard.
            int scoreInt = int.Parse(scoreboard.scores[i].score);

            // German grouping uses dots, so 12345 is shown as 12.345.
            sb.Append(scoreInt.ToString("N0", CultureInfo.CreateSpecificCulture("de-DE")));

            sb.Append(" seconds");
            sb.Append("\n");
        }


        // The whole text is replaced on every poll.
        tmPro.text = sb.ToString();


    }

    /// <summary>
    /// The field names must match the JSON keys exactly for JsonUtility to fill them.
    /// </summary>
    [Serializable]
    public class DeserializedGMResponse
    {
        public string status;

        public string type;

        public string message;

        public DeserializedScore[] scores;

    }

    /// <summary>
    /// All three fields stay strings; only score is converted, when the text is built.
    /// </summary>
    [Serializable]
    public class DeserializedScore
    {
        public string player;

        public string score;

        public string timestamp;

    }




}
