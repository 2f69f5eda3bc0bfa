using UnityEngine;

public class MouseLook : MonoBehaviour {
	
	//how far the camera turns for each unit of mouse movement
	public float lookSensitivity = 5;
	
	//the yaw the player reads to face where the camera looks, and the pitch
	[HideInInspector]
	public float currentYRotation;
	[HideInInspector]
	public float currentXRotation;
	
	void Update () {
		currentYRotation += Input.GetAxis("Mouse X") * lookSensitivity;
		//moving the mouse up looks up, which is a negative rotation around the x axis
		currentXRotation -= Input.GetAxis("Mouse Y") * lookSensitivity;
		transform.rotation = Quaternion.Euler(new Vector3(currentXRotation,currentYRotation,0));
	}
}
