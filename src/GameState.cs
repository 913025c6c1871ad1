/*
 * Holds, as a shared asset, the current game phase and the player's name as seven letters that
 * start as dots.
 */
using UnityEngine;

[CreateAssetMenu]
public class GameState : ScriptableObject
{
    public enum State
    {
        START_SCREEN,
        LEVEL1,
        LEVEL2,
        ZIELBREMSUNG,
        TYPE_IN_NAME,
        SHOW_HIGHSCORE,
        PLAYER_BRAKES_HARD
    }
    public State state;
    public char[] letters = { '.', '.', '.', '.', '.', '.', '.' };
}
