/*
 * Writes every score entry as one JSON line to fileName under persistentDataPath, replacing the
 * file's previous content.
 */
using System.IO;
using UnityEngine;

public class HighScoreFileSaver : MonoBehaviour
{
    public HighScoreS0 highScore;
    public string fileName = "";

    public void SaveHighScoreToHarddisk()
    {
        string[] array = new string[highScore.scoreEntryList.Count];
        for (int i = 0; i < highScore.scoreEntryList.Count; i++)
        {
            array[i] = JsonUtility.ToJson(highScore.scoreEntryList[i]);
        }

        // HighScoreFromFileLoader builds the same path to read the file back.
        File.WriteAllLines(Application.persistentDataPath + "\\" + fileName, array);

    }
}
