// The host's part: builds the scene from the real classes, then plays a frame for each line typed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Loading empties the scene, so it comes before any object is built; the first argument names the
// level, ConferenceHall by default.
Application.LoadLevel(args.Length > 0 ? args[0] : "ConferenceHall");

GameObject camera = new GameObject("Camera");
camera.AddComponent<MouseLook>();
GameObject wallDemon = new GameObject("WallDemon");
// The demon starts inactive, which hides it from GameObject.Find, so Sargi is handed the object
// directly.
wallDemon.SetActive(false);
GameObject mission = new GameObject("Mission");
mission.AddComponent<RapidButtonController>().style = new GUIStyle();
GameObject door = new GameObject("Door");
door.AddComponent<Collider>().isTrigger = true;
Door doorScript = door.AddComponent<Door>();
door.AddComponent<DoorCollider>().rapidButtonController = mission.GetComponent<RapidButtonController>();

GameObject player = new GameObject("Player");
Rigidbody body = player.AddComponent<Rigidbody>();
Collider playerCollider = player.AddComponent<Collider>();
PlayerMovement movement = player.AddComponent<PlayerMovement>();
movement.cameraObject = camera;
player.AddComponent<AudioSource>();
Text subtitle = player.AddComponent<Text>();
SpeechSystem speech = player.AddComponent<SpeechSystem>();
speech.message_text = subtitle;
// Twenty-one clips named 0 to 20, so the console line PlayOneShot prints shows which index was
// played.
speech.clips = Enumerable.Range(0, 21).Select(i => new AudioClip { name = i.ToString() }).ToArray();
HintSystem hints = player.AddComponent<HintSystem>();
hints.message_text = subtitle;
hints.hints = Enumerable.Range(0, 12).Select(i => "Hint " + i).ToArray();
player.AddComponent<clipChanger>().clip = new AudioClip { name = "click" };
player.AddComponent<Sargi>().wallDemon = wallDemon;

GameObject sargi = new GameObject("Sargi") { tag = "Sargi" };
sargi.AddComponent<CapsuleCollider>().isTrigger = true;
for (int i = 0; i < 4; i++)
	new GameObject("Sargi child " + i).transform.SetParent(sargi.transform);
GameObject wall = new GameObject("Wall");
Renderer wallRenderer = wall.AddComponent<Renderer>();
wall.AddComponent<donme>();
// These are the trigger objects that the enter: command can name, and each carries a trigger
// collider to pass on.
foreach (string name in new[] { "Area", "Secret01", "Secret02", "Secret11", "Secret12", "Secret21", "Secret22", "Secret31", "Secret32" })
	new GameObject(name).AddComponent<Collider>().isTrigger = true;

// The engine starts every script before the first input arrives.
Engine.Frame(0);
string line;
while ((line = Console.ReadLine()) != null)
{
	// Each input line is one step, with words such as Jump, Vertical=1, enter:Secret11, ground or
	// leave; an optional *N plays the same words for N frames, so "Vertical=1 *5" walks for half a
	// second.
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	string repeat = words.FirstOrDefault(w => w.StartsWith("*"));
	for (int n = repeat == null ? 1 : int.Parse(repeat.Substring(1)); n > 0; n--)
	{
		// Axes are reset every frame and Engine.Frame clears the keys, so input holds only for the
		// frames of its own line.
		Input.axes.Clear();
		// Underscores in an axis name stand for spaces, so Mouse_X=5 sets the Mouse X axis; any
		// word that is none of the commands counts as a key pressed this frame.
		foreach (string word in words.Where(w => w != repeat))
		{
			if (word.StartsWith("enter:"))
			{
				GameObject other = GameObject.Find(word.Substring(6));
				if (other == null)
					Console.WriteLine("No object " + word.Substring(6));
				else
				{
					// Both sides get OnTriggerEnter: the player receives the other object's
					// collider and the object receives the player's.
					player.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
					other.SendMessage("OnTriggerEnter", playerCollider);
				}
			}
			else if (word == "ground")
				player.SendMessage("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { normal = Vector3.up } } });
			else if (word == "leave")
				player.SendMessage("OnCollisionExit");
			else if (word.Split('=') is [string axis, string value])
				Input.axes[axis.Replace('_', ' ')] = float.Parse(value);
			else
				Input.keys.Add(word);
		}
		Engine.Frame(0.1f);
		Console.WriteLine($"t={Time.time:F1} pos={player.transform.position} vel={body.velocity} grounded={movement.grounded} subtitle=\"{subtitle.text}\" door={(doorScript.open ? "open" : "shut")} level={Application.loadedLevelName} wall={wallRenderer.material.mainTextureOffset}");
	}
}
