/*
 * Runs a timed key-mashing challenge. Once mission is set true, Update picks a random letter,
 * OnGUI shows it, and the player has three seconds to press that key, with presses counted only
 * while button is true. When time runs out a random target of 3 to 7 presses is drawn: meeting it
 * closes the object named Door, and missing it loads DeathScene.
 */
using UnityEngine;

public class RapidButtonController : MonoBehaviour 
{

	private float timer;
	private int randomChar;
	private int randomTimes;
	private int ButtonCounter;
	public bool mission;
	public bool button;
	public float doorTimer = 5f;
	public GUIStyle style;
	private int blinkSpeed = 15;
	private bool blink;
	private int counter;



	// Use this for initialization
	void Start () 
	{
		ButtonCounter = 0;
		timer = 0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		GiveMission();
	}

	void OnGUI()
	{
		if(blink == true)
		{
			GUI.Label(new Rect(100,100,100,100),"Press rapidly:" + (char)randomChar ,style);
		}
	}

	void GiveMission()
	{
	       if(mission == true)
	       {
		           // Int Random.Range leaves out its upper bound, so the code runs from 97 to 121,
		           // the letters 'a' through 'y'.
		           randomChar = Random.Range(97, 122);
		           Debug.LogError("Press '" + (char)randomChar + "' rapidly!!");
		           timer = 3f;
		           mission = false;
				   blink = true;
	       }

	       if(timer > 0f)
	       {
		           timer -= Time.deltaTime;
		
		           if(Input.GetKeyDown( ((char)randomChar).ToString() ) && button == true)
		           {
			               ButtonCounter++;
		           }
		
		
		           // The target is only drawn after time is up, so the player cannot know it in
		           // advance; for example, 5 presses against a target of 6 is a loss.
		           if(timer <= 0f)
		           {
			               randomTimes = Random.Range(3, 8);
			               if(ButtonCounter >= randomTimes)
			               {
				                   Debug.LogWarning("You WIN ");
				                   Debug.Log("You pressed: " + ButtonCounter + " times!!");
				                   GameObject.Find("Door").GetComponent<Door>().open = false;
								   GameObject.Find("Door").GetComponent<DoorCollider>().isClosed = true;
				                   ButtonCounter = 0;
								   blink = false;
			               }
			               else
			               {
				                   Debug.LogWarning("Senin ben MK, öldü adam!");
				                   Debug.Log("You pressed: " + ButtonCounter + " times!!");
				                   ButtonCounter = 0;
								   blink = false;

				                   Application.LoadLevel("DeathScene");
			               }
		           }
	       }
	}
}
