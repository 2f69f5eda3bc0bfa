using UnityEngine;

public class clipChanger : MonoBehaviour 
{
	public AudioClip clip;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			// Every left click plays the clip on top of any sound already playing on this source.
			transform.GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}
}
