// A plain stand-in for the Unity engine, not the engine: no physics, no rendering. Input, time, the
// screen and the application, and the Engine class through which the host runs frames and levels.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition;
		/// <summary>Set by the host: the mouse button is down in this frame.</summary>
		public static bool mouseHeld;
		internal static bool mouseHeldBefore;
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

		public static bool GetMouseButton(int button) => mouseHeld;
		public static bool GetMouseButtonDown(int button) => mouseHeld && !mouseHeldBefore;
		public static bool GetMouseButtonUp(int button) => !mouseHeld && mouseHeldBefore;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
	}

	public static class Screen
	{
		public static int width;
	}

	public static class Time
	{
		public static float timeSinceLevelLoad;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;
		public static bool hasQuit;
		internal static string levelToLoad;

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		public static void Quit()
		{
			if (!hasQuit)
				Console.WriteLine("the game quit");
			hasQuit = true;
		}
	}

	/// <summary>The host's side: it builds the named levels, and runs the frames.</summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60;
		/// <summary>Builds the objects of the named level.</summary>
		public static Action<string> BuildLevel;
		static int levelFrames;

		/// <summary>Begins anew on the given platform: nothing kept, no input, then the level.</summary>
		public static void Start(string level, RuntimePlatform platform)
		{
			GameObject.scene.Clear();
			Application.platform = platform;
			Application.hasQuit = false;
			Input.mouseHeld = Input.mouseHeldBefore = false;
			Input.touches = new Touch[0];
			Input.keysHeld.Clear();
			Load(level);
		}

		/// <summary>The objects not kept by DontDestroyOnLoad go, the level is built, its time restarts.</summary>
		public static void Load(string level)
		{
			GameObject.scene.RemoveAll(go => !go.kept);
			levelFrames = 0;
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = level;
			BuildLevel(level);
		}

		/// <summary>One frame: Start for new scripts, Update for all, then a level load if one was asked.</summary>
		public static void Frame()
		{
			MonoBehaviour[] scripts = GameObject.scene.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour script in scripts)
			{
				if (script.Live && !script.started)
				{
					script.started = true;
					script.Call("Start", null);
				}
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (script.Live)
					script.Call("Update", null);
			}
			Time.timeSinceLevelLoad = ++levelFrames * FrameTime;
			Input.mouseHeldBefore = Input.mouseHeld;
			string level = Application.levelToLoad;
			Application.levelToLoad = null;
			if (level != null)
				Load(level);
		}
	}
}
