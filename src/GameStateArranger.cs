/*
 * Holds a CharacterMovement reference; its Update does nothing.
 */
using UnityEngine;

public class GameStateArranger : MonoBehaviour
{

    public CharacterMovement characterMovement;

    void Update()
    {

    }
}
