// Stand-in for the Unity engine: Input. No touches, keys or mouse buttons are ever down.
using System;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Home = 278, Menu = 319 }

	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
