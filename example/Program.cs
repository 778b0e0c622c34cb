// Plays the host's part that Unity plays for the scripts in src/: it builds each level in code,
// runs frames of 1/60 s and turns the commands read from standard input into input and physics
// reports. README.md lists the commands and where each box sits.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the stub engine from text commands. Start resets the engine on a platform and installs
/// Build as its level builder; Command then turns each line into input state, a message to a tagged
/// object, or a listing of tagged objects, and every command but show runs one or more frames.
/// Build lays out the camera and the tagged objects that each level's scripts look up. Box adds
/// clickable colliders and Art fills texture fields with named blank textures. Program feeds
/// standard input to Command until input ends or the game quits.
/// </summary>
public static class Game
{
	/// <summary>Begins anew in the main menu, on Android or on Linux.</summary>
	public static void Start(bool android)
	{
		// Side mirrors goals with 800 - x, so the layout assumes this 800-pixel width.
		Screen.width = 800;
		// Must be set before Engine.Start, which loads the first level through BuildLevel.
		Engine.BuildLevel = Build;
		Engine.Start("mainmenu", android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer);
	}

	/// <summary>Runs one command line; a line it can't read is said on standard error.</summary>
	public static void Command(string line)
	{
		// A missing argument throws IndexOutOfRangeException, which the catch below reports like
		// any other bad line.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			switch (words[0])
			{
				case "press":
					Vector2 point = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
					Input.mousePosition = point;
					// Stays held until release; GetMouseButtonDown is true only in the first
					// frame, since each Frame copies mouseHeld into mouseHeldBefore.
					Input.mouseHeld = true;
					if (Application.platform == RuntimePlatform.Android)
						Input.touches = new[] { new Touch { position = point } };
					Engine.Frame();
					break;
				case "release":
					Input.mouseHeld = false;
					Input.touches = new Touch[0];
					Engine.Frame();
					break;
				case "wait":
					// Seconds become whole frames: "wait 0.5" runs 0.5 / (1/60) = 30 frames,
					// stopping early once Application.Quit was called.
					for (int i = (int)Math.Round(float.Parse(words[1]) / Engine.FrameTime); i > 0 && !Application.hasQuit; i--)
						Engine.Frame();
					break;
				case "key":
					// Only the KeyCode names Escape and Menu parse; the key is held for exactly
					// one frame.
					Input.keysHeld.Add(Enum.Parse<KeyCode>(words[1]));
					Engine.Frame();
					Input.keysHeld.Clear();
					break;
				case "trigger":
					// The second object's collider is null if it has none.
					Find(words[1]).SendMessage("OnTriggerEnter", Find(words[2]).collider);
					Engine.Frame();
					break;
				case "hit":
					GameObject by = Find(words[2]);
					Find(words[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = by, collider = by.collider });
					Engine.Frame();
					break;
				case "show":
					Show();
					break;
				default:
					throw new FormatException("no such command");
			}
		}
		catch (Exception e)
		{
			// Script exceptions thrown inside a frame also land here, since Call invokes without
			// wrapping them.
			Console.Error.WriteLine(line + ": " + e.Message);
		}
	}

	static GameObject Find(string tag) =>
		GameObject.FindGameObjectWithTag(tag) ?? throw new ArgumentException("no object tagged " + tag);

	/// <summary>One line per active tagged object: what the screen would show of it.</summary>
	static void Show()
	{
		// Lists objects in creation order, skipping untagged ones such as "main".
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(go => go.tag != "Untagged"))
		{
			TextMesh label = go.GetComponent<TextMesh>();
			Material look = go.renderer?.material;
			Rigidbody body = go.transform.rigidbody;
			string text = go.tag;
			if (label != null)
				text += " text=" + label.text;
			if (look?.mainTexture != null)
				text += " texture=" + look.mainTexture.name;
			if (look != null)
				text += " alpha=" + look.color.a.ToString("0.##;-0.##;0");
			text += " position=" + go.transform.position;
			if (body != null)
				text += " kinematic=" + body.isKinematic + " force=" + body.lastForce;
			Console.WriteLine(text);
		}
	}

	static GameObject Make(string tag, float x, float y, int layer = 0)
	{
		// The name doubles as the tag; layer 8 marks player two's objects.
		GameObject go = new GameObject(tag) { tag = tag, layer = layer };
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>A box to click, 200 by 80 pixels around x y.</summary>
	static GameObject Box(string tag, float x, float y)
	{
		GameObject go = Make(tag, x, y);
		// Raycast tests position ± scale / 2, so a Box at (400, 300) answers presses with x in
		// 300–500 and y in 260–340.
		go.transform.localScale = new Vector3(200, 80, 1);
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>Blank textures named as the script's texture fields stand in for the art.</summary>
	static T Art<T>(T script)
	{
		// Only public fields typed Texture2D are filled.
		foreach (var field in typeof(T).GetFields().Where(field => field.FieldType == typeof(Texture2D)))
			field.SetValue(script, new Texture2D { name = field.Name });
		return script;
	}

	static void Build(string level)
	{
		GameObject camera = Make("MainCamera", 400, 240);
		// Transform is a class, so this sets the field in place; rays then start at z -10 and
		// cross the boxes at z 0.
		camera.transform.position.z = -10;
		camera.AddComponent<Camera>();
		switch (level)
		{
			case "mainmenu":
				Make("MainMenu", 0, 0).AddComponent<mainmenu>();
				Box("StartFreeStyle", 150, 300);
				Box("StartTimed", 400, 300);
				Box("StartMultiplayer", 650, 300);
				Box("ExitGame", 400, 100);
				break;
			case "character_selection":
				Box("StartDerp", 250, 200);
				Box("StartDerpina", 550, 200);
				break;
			case "maingame":
				// Awake has already run inside AddComponent, so textures are set before Start but
				// after Awake.
				Art(new GameObject("main").AddComponent<main>());
				Make("CountDown", 400, 460).AddComponent<TextMesh>();
				Make("RestartInstructions", 400, 240).AddComponent<Renderer>();
				Make("MultiInstructions", 400, 240, 8).AddComponent<Renderer>().gameObject.AddComponent<dissapear3seconds>();
				GameObject speaker = Box("Speaker", 700, 440);
				// The speaker first shows its speaker_on texture.
				speaker.AddComponent<Renderer>().material.mainTexture = Art(speaker.AddComponent<speaker>()).speaker_on;
				Make("Floor", 400, 0).AddComponent<BoxCollider>();
				// Player one has no suffix, x 200 and layer 0; player two has suffix 2, x 600 and
				// layer 8.
				Side("", 200, 0);
				Side("2", 600, 8);
				break;
		}
	}

	/// <summary>One player's objects; player two's tags end in 2.</summary>
	static void Side(string n, float x, int layer)
	{
		GameObject player = Make("Player" + n, x, 100, layer);
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<Renderer>();
		GameObject ball = Make("Ball" + n, x, 100, layer);
		ball.AddComponent<Rigidbody>().isKinematic = true;
		ball.AddComponent<ballScript>();
		ball.AddComponent<AudioSource>();
		ball.AddComponent<SphereCollider>();
		// The goal sits on the far side: player one at x 200 gets its goal at x 600.
		GameObject goal = Make("Goal" + n, 800 - x, 300, layer);
		goal.AddComponent<goalScript>();
		goal.AddComponent<AudioSource>();
		Make("GoalDown" + n, 800 - x, 280, layer).AddComponent<goalScript>();
		Make("ballWentAway" + n, x, -100, layer).AddComponent<bola_went_away>();
		Make("PeloDerpina" + n, x, 100, layer).AddComponent<DerpinaHair>().gameObject.AddComponent<Renderer>();
		Make("okayFace" + n, x, 100, layer).AddComponent<CoolFaceNotRotating>().gameObject.AddComponent<Renderer>();
		string[] huds = { "HudScore", "HudCombo", "HudMaxCombo" };
		for (int i = 0; i < huds.Length; i++)
			Make(huds[i] + n, x, 440 - 20 * i, layer).AddComponent<TextMesh>().text = "00";
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Game.Start(args.Contains("android"));
		string line;
		// Stops at end of input or once the game has quit.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
			Game.Command(line);
	}
}
