/*
 * Pressing the B key raises the static MyBroadcastEvent with true; TryBroadcastEvent holds that
 * event and invokes it only when it has subscribers.
 */
using UnityEngine;

public class TryBroadcast2 : MonoBehaviour
{

	BoxCollider coll;


	void Update()
	{
		if (Input.GetKeyDown("b"))
		{
			TryBroadcastEvent.InvokeMyBroadcastEvent(true);
		}
	}

	void Start()
	{
	}

	
}


public class TryBroadcastEvent
{
	public delegate void BroadcastDelegate(bool b);
	public static event BroadcastDelegate MyBroadcastEvent;

	public static void InvokeMyBroadcastEvent(bool clickedOnCube)
	{
		MyBroadcastEvent?.Invoke(clickedOnCube);

	}
}
