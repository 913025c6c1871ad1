/*
 * Saves the seven name letters of the shared GameState to a JSON file in the application data
 * folder. When reading is enabled, Start reads the file and replaces gs.letters with the stored
 * array. When writing is enabled, OnDestroy writes the current letters back, so a name entered in
 * one run comes back in the next.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class PlayerNameStorage : MonoBehaviour
{
    public GameState gs;
    string path => Path.Combine(Application.dataPath, "playerLetters.json");

    public bool readsPlayerNameFromFile = true;
    public bool writesNameOnDestroy = true;


    /// <summary>
    /// Wrapper type, so the JSON holds an object with a letters array rather than a bare array.
    /// </summary>
    class onlyChars
    {
        public char[] letters;

    }

    // Start is called before the first frame update
    void Start()
    {
        if (readsPlayerNameFromFile)
        {
            onlyChars ocGetPlayerName = new onlyChars();

            // A missing or unreadable file is only logged and leaves gs.letters unchanged.
            try
            {
                ocGetPlayerName = JsonConvert.DeserializeObject<onlyChars>(File.ReadAllText(path));
                Debug.Log("letters type=" + ocGetPlayerName.GetType());
                gs.letters = ocGetPlayerName.letters;
            }
            catch
            {
                Debug.Log("read player letters from file failed - Does playerLetters.json exist in Application Data Path?");
            }

        }
    }

    public void WriteNameToPath()
    {
        onlyChars ocSendPlayerName = new onlyChars();
        ocSendPlayerName.letters = gs.letters;
        Debug.Log(
     this.name +
    "gs.letters=" + gs.letters[0] +
    gs.letters[1] +
    gs.letters[2] +
    gs.letters[3] +
    gs.letters[4] +
    gs.letters[5] +
    gs.letters[6]
     );
        string jsonString = JsonConvert.SerializeObject(ocSendPlayerName);
        Debug.Log(this.name + " json string=" + jsonString);
        File.WriteAllText(path, jsonString);
    }

    void OnDestroy()
    {
        if (writesNameOnDestroy)
        {
            WriteNameToPath();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
