// Stand-in for Unity's Input, KeyCode and Time: the input that a host passes in through Engine, seen by
// the scripts in the next frame, and frames of a fixed 1/60 s.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Space = 32 }
	
	public static class Input {
		internal static readonly HashSet<int> held = new HashSet<int>();
		internal static readonly HashSet<int> pressed = new HashSet<int>();
		internal static readonly HashSet<int> released = new HashSet<int>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		
		public static Vector3 mousePosition { get; internal set; }
		
		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key);
		}
		
		public static bool GetMouseButtonDown(int button) {
			return pressed.Contains(button);
		}
	}
	
	public static class Time {
		public static float deltaTime { get { return 1f / 60; } }
	}
}
