using JetBrains.Annotations;
using UnityEngine;
/// <summary>
/// Static game-state event hub; handlers run in subscription order.
/// </summary>
public class Broadcaster
{

    public delegate void MyDelegate(GameState.State gs);
    public static event MyDelegate UpdateGameStates;
    public static void BroadcastUpdatedGameState(GameState.State newGameState)
    {
        UpdateGameStates?.Invoke(newGameState);




    }
    /// <summary>
    /// returns -1 if there are no subscribers, non-negative number otherwise
    /// if the call toGetNumOfSubscribers is executed before the subscription has been registered, it returns -1
    /// </summary>
    public static int GetNumOfSubscribers()
    {
        if(UpdateGameStates!= null)
        {
            return UpdateGameStates.GetInvocationList().Length;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Matches by delegate equality, so the same method on the same instance counts as subscribed.
    /// </summary>
    public static bool CheckIfAllreadySubscribed(MyDelegate eventhandler)
    {
        if (UpdateGameStates != null)
        {
            foreach(MyDelegate subscriber in UpdateGameStates.GetInvocationList())
            {    
                if(subscriber == eventhandler) { return true; }
            }
            return false;
        }
        else
        {
            return false;
        }
    }

}
