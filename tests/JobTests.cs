/*
 * Builds small scenes from the game scripts and plays them in frames of 0.1 s to check walking and
 * jumping, the door mission, Sargi and the wall demon, the click sound, the scrolling wall and
 * spoken lines and hints. Console output is captured, so GUI labels and played clips can be
 * checked as text. Play presses its keys again before every frame, because Engine.Frame clears
 * them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class: the tests share the stand-in's static scene, so they must not run in parallel.
public class JobTests
{
	StringWriter console = new StringWriter();

	/// <summary>
	/// LoadLevel drops the objects that earlier tests made, but Time.time is never reset, so tests
	/// measure from its value at their start.
	/// </summary>
	public JobTests()
	{
		System.Console.SetOut(console);
		Application.LoadLevel("ConferenceHall");
		Input.axes.Clear();
	}

	static void Play(int frames, params string[] keys)
	{
		for (int n = 0; n < frames; n++)
		{
			Input.keys.UnionWith(keys);
			Engine.Frame(0.1f);
		}
	}

	static PlayerMovement Walker(Vector3 ground)
	{
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<MouseLook>().lookSensitivity = 1;
		GameObject player = new GameObject("Player");
		player.AddComponent<Rigidbody>();
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.cameraObject = camera;
		// This sends one contact with the given normal, as the host's ground command does, so
		// grounded can depend on its slope.
		player.SendMessage("OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { normal = ground } } });
		return movement;
	}

	[Fact]
	public void WalkingFollowsTheCameraAndKeepsToTheLimits()
	{
		PlayerMovement movement = Walker(Vector3.up);
		Rigidbody body = movement.GetComponent<Rigidbody>();
		Input.axes["Mouse X"] = 90;
		Input.axes["Mouse Y"] = 10;
		Input.axes["Vertical"] = 1;
		Play(1);
		// Mouse X of 90 at sensitivity 1 gives a yaw of 90, and Mouse Y of 10 is subtracted,
		// giving a pitch of -10.
		Assert.Equal(-10, movement.cameraObject.transform.rotation.eulerAngles.x);
		Assert.Equal(90, movement.transform.rotation.eulerAngles.y);
		// Forward (0, 0, 1) turned by a yaw of 90 becomes (1, 0, 0), so the walking push lands on
		// x and z stays 0.
		Assert.Equal(0.05f, body.velocity.x, 4);
		Assert.Equal(0, body.velocity.z, 4);

		Input.axes.Clear();
		body.velocity = new Vector3(1, 0, 0);
		Play(1);
		Assert.InRange(body.velocity.x, 0.99f, 0.9999f);

		movement.gameObject.SendMessage("OnCollisionExit");
		body.velocity = new Vector3(30, 0, 40);
		Input.axes["Horizontal"] = 1;
		Play(1);
		// Off the ground, (30, 0, 40) has a speed of 50 and is expected to come out at 20, which
		// is (12, 0, 16); Horizontal turned by a yaw of 90 points along -z and takes 0.005 from z.
		Assert.Equal(12, body.velocity.x, 4);
		Assert.Equal(16 - 0.005f, body.velocity.z, 4);
	}

	[Fact]
	public void JumpingNeedsGroundNoSteeperThanMaxSlope()
	{
		// Measured against up, the normal (1, 0.5, 0) leans about 63.4 degrees and (1, 1, 0) leans
		// 45, so the slope limit the test expects lies between them.
		PlayerMovement steep = Walker(new Vector3(1, 0.5f, 0));
		PlayerMovement flat = Walker(new Vector3(1, 1, 0));
		Assert.False(steep.grounded);
		Play(1, "Jump");
		Assert.Equal(0, steep.GetComponent<Rigidbody>().velocity.y);
		Assert.Equal(20, flat.GetComponent<Rigidbody>().velocity.y, 4);
		flat.gameObject.SendMessage("OnCollisionExit");
		Assert.False(flat.grounded);
	}

	[Fact]
	public void RapidPressingShutsTheDoorAndTooFewPressesKill()
	{
		GameObject door = new GameObject("Door");
		Door doorScript = door.AddComponent<Door>();
		DoorCollider doorCollider = door.AddComponent<DoorCollider>();
		RapidButtonController controller = new GameObject("Mission").AddComponent<RapidButtonController>();
		doorCollider.rapidButtonController = controller;
		door.SendMessage("OnTriggerEnter", new Collider());
		Play(1);
		// The prompt names one letter from a to y, so pressing all 26 letters for 31 frames covers
		// whichever letter is asked.
		Assert.Matches("GUI: Press rapidly:[a-y]", console.ToString());
		Play(31, Enumerable.Range('a', 26).Select(c => ((char)c).ToString()).ToArray());
		Assert.False(doorScript.open);
		Assert.Equal(0, door.transform.rotation.eulerAngles.y);
		Assert.True(doorCollider.isClosed);
		Assert.Equal("ConferenceHall", Application.loadedLevelName);
		door.SendMessage("OnTriggerEnter", new Collider());
		Assert.False(controller.mission);

		doorCollider.isClosed = false;
		door.SendMessage("OnTriggerEnter", new Collider());
		Play(31);
		Assert.Equal("DeathScene", Application.loadedLevelName);
	}

	[Fact]
	public void SargiWakesTheWallDemon()
	{
		GameObject wallDemon = new GameObject("WallDemon");
		wallDemon.SetActive(false);
		GameObject player = new GameObject("Player");
		player.AddComponent<Sargi>().wallDemon = wallDemon;
		GameObject sargi = new GameObject("Sargi") { tag = "Sargi" };
		CapsuleCollider trigger = sargi.AddComponent<CapsuleCollider>();
		trigger.isTrigger = true;
		for (int i = 0; i < 4; i++)
			new GameObject("Child").transform.SetParent(sargi.transform);
		player.SendMessage("OnTriggerEnter", trigger);
		Assert.True(wallDemon.activeSelf);
		Assert.False(trigger.isTrigger);
		Play(2);
		Assert.Equal(0.35f, sargi.transform.GetChild(3).position.z, 4);
	}

	[Fact]
	public void ClickPlaysTheClip()
	{
		GameObject player = new GameObject("Player");
		player.AddComponent<AudioSource>();
		player.AddComponent<clipChanger>().clip = new AudioClip { name = "click" };
		Play(1, "mouse0");
		Assert.Contains("Player plays click", console.ToString());
	}

	[Fact]
	public void WallTextureScrollsWithTime()
	{
		GameObject wall = new GameObject("Wall");
		Renderer renderer = wall.AddComponent<Renderer>();
		wall.AddComponent<donme>().scrollSpeed2 = 2;
		float start = Time.time;
		Play(3);
		Assert.Equal(start + 0.3f, Time.time, 4);
		// The offsets follow the total time rather than the frames played, with x at scrollSpeed2
		// times the time and y at -0.9 times the time.
		Assert.Equal(2 * Time.time, renderer.material.mainTextureOffset.x, 4);
		Assert.Equal(-0.9f * Time.time, renderer.material.mainTextureOffset.y, 4);
	}

	static Text Speaker()
	{
		GameObject player = new GameObject("Player");
		player.AddComponent<AudioSource>();
		Text text = player.AddComponent<Text>();
		SpeechSystem speech = player.AddComponent<SpeechSystem>();
		speech.message_text = text;
		speech.clips = Enumerable.Range(0, 21).Select(i => new AudioClip { name = "clip" + i }).ToArray();
		HintSystem hints = player.AddComponent<HintSystem>();
		hints.message_text = text;
		hints.hints = new[] { "", "", "", "", "Look behind the shelf" };
		return text;
	}

	[Fact]
	public void KeysSayTheirLines()
	{
		Text text = Speaker();
		// Each entry is a key followed by the line the subtitle should show after it, so pressing
		// z three times steps through three lines.
		foreach (string keyAndLine in new[] { "zWhat happened?!", "z...", "zWhat do we do now?", "gWhat do we do now?", "rWhat happened?!", "qHelp me" })
		{
			Play(1, keyAndLine.Substring(0, 1));
			Assert.Equal(keyAndLine.Substring(1), text.text);
		}
		Assert.Equal("clip20", text.GetComponent<AudioSource>().clip.name);

		// The Library level gives z a different first line, and because LoadLevel empties the
		// scene, a new speaker is built.
		Application.LoadLevel("Library");
		text = Speaker();
		Play(1, "z");
		Assert.Equal("My leg hurt!!", text.text);
	}

	[Fact]
	public void SubtitleFadesAfterItsOwnTime()
	{
		Text text = Speaker();
		Play(1, "z");
		// The first line is still up 1.4 s after its press; the "..." line also stays through 1.4
		// s and is gone 1.4 s later.
		Play(13);
		Assert.Equal("What happened?!", text.text);
		Play(1, "z");
		Play(13);
		Assert.Equal("...", text.text);
		Play(14);
		Assert.Equal("", text.text);
	}

	[Fact]
	public void TriggersSayLinesAndGiveHints()
	{
		Text text = Speaker();
		Play(1);
		text.gameObject.SendMessage("OnTriggerEnter", new GameObject("Area01").AddComponent<Collider>());
		Assert.Equal("What happened?!", text.text);
		Collider secret = new GameObject("Secret11").AddComponent<Collider>();
		text.gameObject.SendMessage("OnTriggerEnter", secret);
		// The hint's coroutine sets the text only when it first steps, which happens in the next
		// frame.
		Play(1);
		Assert.Equal("Look behind the shelf", text.text);

		text.gameObject.SendMessage("OnTriggerEnter", secret);
		// A second entry into the same secret is not expected to bring the hint back, so the line
		// spoken on z stays.
		Play(1, "z");
		Play(1);
		Assert.Equal("What happened?!", text.text);
	}
}
