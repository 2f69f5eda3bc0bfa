using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpeechSystem : MonoBehaviour 
{
	private AudioSource self;
	public AudioSource back;

	public Text message_text;

	private HintSystem hint_system;

	private int i;
	
	public AudioClip[] clips;
	
	private string[] subtitles = { "What happened?!", "...", "What do we do now?" , //0,1,2
		"I know the way", "It's locked!" , "Damn! Locked!", "God Dammit!!" , "Let's try library" ,  //3,4,5,6,7	
		"How can we go there?", "We should go downstairs", "Did you mean here?", "Yes.", //8,9,10,11
		"Are you sure that we can make it?", "It seams this is only way! ", "Okay", //12,13,14
		"My leg hurt!!", "Lock the door!", "what happened?" , "Hahahaha, what do you do now?", string.Empty, "Help me"}; //15,16,17,18,19,20

	// Use this for initialization
	void Awake()
	{
		// If neither scene name matches, i keeps its default of 0.
		if (Application.loadedLevelName == "ConferenceHall")
		{
			i = 0;
		}
		if (Application.loadedLevelName == "Library")
		{
			i = 15;
		}
	}

	void Start () 
	{
		self = GetComponent<AudioSource>();

		hint_system = GetComponent<HintSystem>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Z))
		{
			// Z plays the current line and then advances, so each press moves one line forward;
			// the counter stops at the last entry.
			SelfSpeak(i);
			if (i < subtitles.Length - 1)
				i++;
		}
	
		if (Input.GetKeyDown (KeyCode.Q))
		{
			// Q says the last line, "Help me".
			SelfSpeak(20);
		}

		if (Input.GetKeyDown (KeyCode.R))
		{
			SelfSpeak(0);
		}

		if (Input.GetKeyDown (KeyCode.G))
		{
			if (i > 0)
				i--;
			SelfSpeak(i);
		}
	}

	void SelfSpeak(int speech)
	{
		hint_system.StopAllCoroutines();

		message_text.text = subtitles[speech];
		self.clip = clips[speech];
		self.PlayOneShot (self.clip);

		// Stopping by name first keeps a single FadeOut running, so an earlier timer cannot blank
		// the new subtitle.
		StopCoroutine("FadeOut");
		StartCoroutine("FadeOut");
	}

	/// <summary>
	/// Works like SelfSpeak but plays the clip on the back AudioSource.
	/// </summary>
	void BackSpeak(int speech)
	{
		hint_system.StopAllCoroutines();

		message_text.text = subtitles[speech];
		back.clip = clips [speech];
		back.PlayOneShot (back.clip);
		
		StopCoroutine("FadeOut");
		StartCoroutine("FadeOut");
	}
	
	IEnumerator FadeOut()
	{
		// The subtitle stays for a random 1.5 to 2.5 seconds; a newer line stops the earlier FadeOut.
		float duration = Random.Range(1.5f,2.5f);

		while (duration >= 0)
		{			
			duration -= Time.deltaTime;
			yield return null;
		}

		message_text.text = string.Empty;
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.name.Contains ("Area"))
		{
			SelfSpeak(0);
		}

		// Each code is a separate if on a substring, so a name containing several codes gives
		// several hints, in this order.
		if (other.name.Contains ("Secret"))
		{
			if(other.name.Contains("01"))
			{
				GetComponent<HintSystem>().GiveHint(1);
			}

			if(other.name.Contains("02"))
			{
				GetComponent<HintSystem>().GiveHint(2);
			}

			if(other.name.Contains("11"))
			{
				GetComponent<HintSystem>().GiveHint(4);
			}

			if(other.name.Contains("12"))
			{
				GetComponent<HintSystem>().GiveHint(5);
			}

			if(other.name.Contains("21"))
			{
				GetComponent<HintSystem>().GiveHint(7);
			}

			if(other.name.Contains("22"))
			{
				GetComponent<HintSystem>().GiveHint(8);
			}

			if(other.name.Contains("31"))
			{
				GetComponent<HintSystem>().GiveHint(10);
			}

			if(other.name.Contains("32"))
			{
				GetComponent<HintSystem>().GiveHint(11);
			}
		}
	}
}
