using UnityEngine;

public class TryReceive : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		// Never unsubscribed, so a destroyed receiver stays in the invocation list.
		TryBroadcastEvent.MyBroadcastEvent += HandleEvent;


	}

	void HandleEvent(bool clickedOnCube)
	{
		if (clickedOnCube)
		{
			Debug.Log(name + "receiving");
		}
	}
}
