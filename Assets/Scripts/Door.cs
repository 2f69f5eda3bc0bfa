using UnityEngine;

public class Door : MonoBehaviour 
{
	public bool open = true;

	// Update is called once per frame
	void Update () 
	{
		// The door stands at a yaw of 90 while open and turns to 0 when shut.
		transform.rotation = Quaternion.Euler(new Vector3(0, open ? 90 : 0, 0));
	}
}
