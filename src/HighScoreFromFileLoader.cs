using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class HighScoreFromFileLoader : MonoBehaviour
{
    public HighScoreS0 highScore;
    public HighScoreFileSaver fileSaver;
    public SerializableHighScore serializableHighScore;

    void Awake()
    {
        ReadHighScoreFromHarddrive();
    }

    /// <summary>
    /// Replaces the in-memory list with one entry per line of the file. A missing file leaves the
    /// list unchanged.
    /// </summary>
    void ReadHighScoreFromHarddrive()
    {
        // Checks whether the save file exists at the same path the saver writes to.
        if (File.Exists(Application.persistentDataPath + "\\" + fileSaver.fileName)) //wenn der filepath mit dem fileName file given in datei existiert dann lese alles von der datei in string json
        {                                                                            //wichtig sind in dieser zeile der string von File.Exists, filseSaver.fileName muss dasselbe sein
            string[] array = File.ReadAllLines(Application.persistentDataPath + "\\" + fileSaver.fileName);
            // The list is cleared first so loading does not append to entries already in memory.
            highScore.scoreEntryList.Clear();
            for (int i = 0; i < array.Length; i++)
            {
                highScore.scoreEntryList.Add(JsonUtility.FromJson<ScoreEntry>(array[i]));
            }
        }

        else
        {
            Debug.Log("no save file found at: " + Application.persistentDataPath + "\\" + fileSaver.fileName);
        }
    }
}
