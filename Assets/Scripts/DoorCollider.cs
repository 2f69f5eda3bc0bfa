using UnityEngine;

// The door's trigger: entering it starts the rapid-press mission until the door is closed

public class DoorCollider : MonoBehaviour 
{
	public bool isClosed;
	public RapidButtonController rapidButtonController;

	void OnTriggerEnter (Collider other)
	{
		if(!isClosed)
		{
			rapidButtonController.mission = true;
			rapidButtonController.button = true;
		}
	}
}
