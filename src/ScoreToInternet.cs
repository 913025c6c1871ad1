/*
 * Manages an online leaderboard stored as JSON in a remote bin service over HTTP.
 * UpdateLeaderBoard covers the full path. It downloads the current board, adds the new time and
 * name, sorts by ascending time with Comparison and drops the last entry once the count exceeds
 * maxEntries. It then uploads the result with a PUT that carries the master-key header and loads
 * the Start Screen scene. FetchJSON and PushToInternet each do only the download or only the
 * upload; PushToInternet sends the jsonString field as UpdateLeaderBoard last set it.
 */
using System;
using System.Net.Http;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ScoreToInternet : MonoBehaviour
{
    public bool sort;
    public bool serializeHighScoreToJSON;
    public bool getHighScoreObjectFromJSON;
    public bool pushToInternet;
    public bool fetchJSON;


    /// <summary>
    /// Each update adds one entry and removes at most one, so a board already at this cap stays at
    /// this size.
    /// </summary>
    public int maxEntries = 500;
    public string jsonBinAddress = "https://api.jsonbin.io";
    SerializableHighScore highScore;
    string jsonString = ".";
    SerializableFetchedHighScore serializableFetchedhighScore;
    /// <summary>
    /// Sorts by ascending time; equal times return 0.
    /// </summary>
    public int Comparison(Entry entry1, Entry entry2)
    {
        if (entry1.time > entry2.time)
        {
            return 1;
        }
        else if (entry1.time == entry2.time)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    void Update()
    {

    }

    public async void FetchJSON()
    {
        using HttpClient client = new HttpClient();

        HttpResponseMessage response = await client.GetAsync(jsonBinAddress + "/v3/b/YOUR_BIN_ID?meta=false");
        // This throws on a status outside the success range; nothing here catches it, so the
        // exception ends this async void method.
        response.EnsureSuccessStatusCode();

        string jsonString = await response.Content.ReadAsStringAsync();
        SerializableHighScore fetchedhighScore = JsonUtility.FromJson<SerializableHighScore>(jsonString);
        client.Dispose();


    }


    public async void PushToInternet()
    {
        string masterKey = "YOUR_MASTER_KEY";
        string url = jsonBinAddress + "/v3/b/YOUR_BIN_ID";
        using HttpClient client = new HttpClient();


        client.DefaultRequestHeaders.Clear();
        client.DefaultRequestHeaders.Add("X-Master-Key", masterKey);

        var content = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");

        try
        {
            HttpResponseMessage response = await client.PutAsync(url, content);
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }


        Debug.Log("no exception thrown");
        client.Dispose();
    }



    public async void UpdateLeaderBoard(float time, string player)
    {
        // Filled by the fetch; if the fetch fails, nothing is uploaded, so the stored board is kept.
        SerializableHighScore fetchedhighScore = new SerializableHighScore();

        try
        {
            using (HttpClient httpClient = new HttpClient())
            {
                HttpResponseMessage response = await httpClient.GetAsync(jsonBinAddress + "/v3/b/YOUR_BIN_ID?meta=false");
                response.EnsureSuccessStatusCode();

                Debug.Log(this.name + " httpClient.GetAsync: " + response);

                string jsonString = await response.Content.ReadAsStringAsync();
                fetchedhighScore = JsonUtility.FromJson<SerializableHighScore>(jsonString);

                foreach (Entry entry in fetchedhighScore.entries.ToArray())
                {
                    Debug.Log(this.name + " fetchedHighScore.entries: " + entry.player + " time: " + entry.time + "\n");
                }


            }
        }
        catch (System.Exception ex)
        {
            // A failed fetch still leaves the current screen, loading the Start Screen before
            // returning.
            Debug.Log(this.name + " " + ex.Message);
            SceneManager.LoadScene("Start Screen");
            return;
        }


        try
        {
            Entry newInternetEntry = new Entry();
            newInternetEntry.player = player;
            newInternetEntry.time = time;

            fetchedhighScore.entries.Add(newInternetEntry);
            fetchedhighScore.entries.Sort(Comparison);
            // E.g. with maxEntries 500 and 500 stored entries, the new entry makes 501 and sorting
            // places it by its time. The slowest entry is then removed, which is the new one if
            // its time is the slowest.
            if (fetchedhighScore.entries.Count > maxEntries)
            {
                fetchedhighScore.entries.RemoveAt(fetchedhighScore.entries.Count - 1);
            }
        }
        catch
        {
            // If adding or sorting throws, the error is only logged and the board is still
            // uploaded as it stands.
            Debug.Log(this.name + "problem at add to and sort highscore");
        }

        string masterKey = "YOUR_MASTER_KEY";
        string url = jsonBinAddress + "/v3/b/YOUR_BIN_ID";

        using (HttpClient client = new HttpClient())
        {
            try
            {
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Add("X-Master-Key", masterKey);
                // The upload body is the pretty-printed board, which is also kept in the
                // jsonString field that PushToInternet sends.
                jsonString = JsonUtility.ToJson(fetchedhighScore, true);
                var content = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");

                HttpResponseMessage response = await client.PutAsync(url, content);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            // The Start Screen is loaded whether or not the upload succeeded.
            SceneManager.LoadScene("Start Screen");
        }
    }
}
