/*
 * Holds a player name and score as plain Inspector-editable fields, with no behaviour of its own.
 */
using UnityEngine;

public class PlayerScoreMetaData : MonoBehaviour
{
    public string playerName;
    public double score;
}
