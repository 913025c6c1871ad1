/*
 * Shows the online leaderboard on a TextMeshPro label. When online high scores are off, Start
 * shows a fixed centred message and nothing further happens. Otherwise Start fetches the board at
 * once and Update fetches it again every 20 seconds. Each fetch downloads the board JSON, parses
 * it and rewrites the label as one ranked line per entry, or shows a fallback message if the
 * request or the parsing fails.
 */
using System.Net.Http;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreboardFetcher : MonoBehaviour
{
    /// <summary>
    /// Set to false when a request starts and back to true once its client is disposed, whether the
    /// fetch succeeded or failed.
    /// </summary>
    [HideInInspector]
    public bool httpClientDisposed = true;
    public TextMeshProUGUI tmPro;
    SerializableHighScore fetchedhighScore = new SerializableHighScore();
    float counter;
    public GlobalSettings globalSettings;
    public string jsonBinAddress = "https://api.jsonbin.io";

    void Start()
    {
        if (globalSettings.onlineHighScoreActive == false)
        {
            tmPro.horizontalAlignment = HorizontalAlignmentOptions.Center;
            tmPro.fontSize = 55;
            tmPro.text = "Download Windows or \nLinux Version \n\nwith \nONLINE LEADERBOARD\nfrom\nwww.Dalvatra.at";
        }
        else
        {
            FetchJSON();
        }

    }

    public async void FetchJSON()
    {
        HttpClient client = new HttpClient();
        httpClientDisposed = false;

        try
        {
            var result = await client.GetAsync(jsonBinAddress + "/v3/b/YOUR_BIN_ID?meta=false");
            result.EnsureSuccessStatusCode();

            var jsonString = await result.Content.ReadAsStringAsync();
            fetchedhighScore = JsonUtility.FromJson<SerializableHighScore>(jsonString);

            UpdateTMPro();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
            tmPro.text = "\n\n\n\n\n\n\n\n     ka Internet Brudi ?";
        }

        client.Dispose();
        httpClientDisposed = true;
    }


    void Update()
    {
        if (globalSettings.onlineHighScoreActive)
        {
            counter += Time.deltaTime;
            // The counter resets right after a fetch starts, so requests begin about every 20
            // seconds.
            if (counter > 20)
            {
                FetchJSON();
                counter = 0;
            }
        }


    }

    public void UpdateTMPro()
    {
        foreach (Entry entry in fetchedhighScore.entries)
        {
            Debug.Log("START SCREEN: player: " + entry.player + " time: " + entry.time);
        }
        StringBuilder newText = new StringBuilder();
        for (int i = 0; i < fetchedhighScore.entries.Count; i++)
        {
            newText.Append(">> " + (i + 1) + " <<< ");

            var timeSpan = System.TimeSpan.FromSeconds(fetchedhighScore.entries[i].time);


            // Each line shows the rank, the time as minutes:seconds:milliseconds and then the
            // name; e.g. 83.5 seconds at rank 1 gives 01:23:500, and whole hours are not shown.
            newText.Append(string.Format("{0:D2}:{1:D2}:{2:D3}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds));
            newText.Append("   ");
            newText.Append(fetchedhighScore.entries[i].player);
            newText.Append("\n");
        }
        tmPro.text = newText.ToString();
    }
}
