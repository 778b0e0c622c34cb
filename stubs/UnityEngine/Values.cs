// A plain stand-in for the Unity engine, not the engine: no physics, no rendering. The value types
// and small helpers that the scripts in src/ call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int index] => index == 0 ? x : index == 1 ? y : z;

		public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color clear => new Color(0, 0, 0, 0);
		public static Color white => new Color(1, 1, 1, 1);

		public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public enum KeyCode { Escape, Menu }

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, LinuxPlayer, Android }

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static int Min(int a, int b) => Math.Min(a, b);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>From min up to max, max excluded.</summary>
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
