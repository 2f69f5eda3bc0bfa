using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	
	//x and z values to save the walkdeacceleration calculation of smooth damp
	[HideInInspector]
	public float walkDeaccelerationVelX;
	[HideInInspector]
	public float walkDeaccelerationVelZ;
	
	//the camera
	public GameObject cameraObject;
	
	[HideInInspector]
	public Vector2 horizontalMovement;
	[HideInInspector]
	public bool grounded;
	
	public float walkAcceleration = 5;
	public float walkDeacceleration = 5;
	public float walkAccelerationAirRatio = 0.1f;
	
	//controls walking speed
	public float maxWalkSpeed = 20;
	//the maximum angle of which the player is allowed to not fall
	public float maxSlope = 60;
	
	public float jumpVelocity = 20;
	
	void Start () {
	
	}

	void Update () {
		//handles moving in 2D with the wasd keys		
		//makes sure the velocity doesnt go over the maximum
		horizontalMovement = new Vector2(GetComponent<Rigidbody>().velocity.x,GetComponent<Rigidbody>().velocity.z);
		if(horizontalMovement.magnitude > maxWalkSpeed){
			horizontalMovement.Normalize();
			horizontalMovement *= maxWalkSpeed;
		}
		Vector3 newMovement = GetComponent<Rigidbody>().velocity;
		newMovement.x = horizontalMovement.x;
		newMovement.z = horizontalMovement.y;
		GetComponent<Rigidbody>().velocity = newMovement;
	
		//handles the deacceleration of walking
		if(grounded == true){
			Vector3 newDeaccelerationVector = GetComponent<Rigidbody>().velocity;
			// SmoothDamp keeps its running rate in walkDeaccelerationVelX and
			// walkDeaccelerationVelZ between frames, so these fields must persist and not be reset
			// each frame.
			newDeaccelerationVector.x = Mathf.SmoothDamp(newDeaccelerationVector.x,0,ref walkDeaccelerationVelX,walkDeacceleration);
			newDeaccelerationVector.z = Mathf.SmoothDamp(newDeaccelerationVector.z,0,ref walkDeaccelerationVelZ,walkDeacceleration);
			GetComponent<Rigidbody>().velocity = newDeaccelerationVector;
		}
		
		//rotates the character around the y axis so that its directly behind the viewing direction of the camera
		transform.rotation = Quaternion.Euler(new Vector3(0,cameraObject.GetComponent<MouseLook>().currentYRotation,0));
		
		//makes the player move around on x and z axis
		if(grounded){
			// The force is relative to the body, so it depends on the rotation set just above from
			// the camera's current Y rotation.
			GetComponent<Rigidbody>().AddRelativeForce(walkAcceleration * Time.deltaTime * Input.GetAxis("Horizontal"),0,walkAcceleration * Time.deltaTime * Input.GetAxis("Vertical"));
		}
		else{
			// In the air only walkAccelerationAirRatio of the ground force applies; with 0.1 and
			// walkAcceleration 5 that is 0.5 per second of input.
			GetComponent<Rigidbody>().AddRelativeForce(walkAccelerationAirRatio * walkAcceleration * Time.deltaTime * Input.GetAxis("Horizontal"),0,walkAccelerationAirRatio * walkAcceleration * Time.deltaTime * Input.GetAxis("Vertical"));
		}
		
		//jumping
		if(Input.GetButtonDown("Jump") && grounded == true){
			// VelocityChange adds jumpVelocity at once, whatever the mass and timestep.
			GetComponent<Rigidbody>().AddForce(0, jumpVelocity,0, ForceMode.VelocityChange);
		}
	}
	
	void OnCollisionStay (Collision collision){
		foreach(ContactPoint contact in collision.contacts){
			//check if the object collided with is ground
			if(Vector3.Angle(contact.normal,Vector3.up) < maxSlope){
				grounded = true;
			}
		}
	}
	
	/// <summary>
	/// Leaving any collider clears grounded, even while another contact still touches the ground;
	/// the next OnCollisionStay sets it again.
	/// </summary>
	void OnCollisionExit (){
		//always set grounded to falls when exiting a collision
		//used for starting to fall
		grounded = false;
	}
}
