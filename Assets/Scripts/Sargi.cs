using UnityEngine;

// If the guy touches this trigger, the enemy comes

public class Sargi : MonoBehaviour 
{
	public bool triggered = false;
	public GameObject wallDemon;

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(triggered)
		{
			// Each trigger moves the fourth child of the tagged object 0.35 units forward once,
			// then the flag is cleared.
			GameObject.FindWithTag("Sargi").transform.GetChild(3).transform.Translate(new Vector3(0,0,0.35f));
			triggered = false;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.tag=="Sargi")
		{
			triggered = true;
			// Making the collider solid stops it from firing this trigger again.
			other.GetComponent<CapsuleCollider>().isTrigger = false;
			wallDemon.SetActive(true);
		}
	}
}
