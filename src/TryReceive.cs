using UnityEngine;

public class TryReceive : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		TryBroadcastEvent.MyBroadcastEvent += HandleEvent;


	}

	void OnDestroy()
	{
		TryBroadcastEvent.MyBroadcastEvent -= HandleEvent;
	}

	void HandleEvent(bool clickedOnCube)
	{
		if (clickedOnCube)
		{
			Debug.Log(name + "receiving");
		}
	}
}
