// Stand-in for the part of Unity that runs a scene: the frame loop that sends the scripts' messages, the
// input that a host passes in, and the list of live objects. Only what the example and tests use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static int frame;
		static GameObject dragged;
		
		public static IReadOnlyList<GameObject> Live { get { return live; } }
		
		public static void MoveMouse(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
		}
		
		public static void Press(int button) {
			Input.held.Add(button);
			Input.pressed.Add(button);
		}
		
		public static void Release(int button) {
			Input.held.Remove(button);
			Input.released.Add(button);
		}
		
		public static void PressKey(KeyCode key) {
			Input.keys.Add(key);
		}
		
		/// <summary>
		/// One frame: Start on new behaviours, until none appear; the mouse messages; Update on the
		/// started ones; then Destroy takes effect.
		/// </summary>
		public static void Step() {
			List<MonoBehaviour> waiting;
			while ((waiting = Behaviours().Where(b => !b.started).ToList()).Count > 0) {
				foreach (MonoBehaviour behaviour in waiting) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			
			GameObject over = live.Where(UnderMouse).OrderBy(o => o.transform.position.z).FirstOrDefault();
			if (over != null && Input.pressed.Contains(0)) {
				dragged = over;
				SendAll(dragged, "OnMouseDown");
			}
			if (dragged != null && Input.held.Contains(0))
				SendAll(dragged, "OnMouseDrag");
			if (dragged != null && Input.released.Contains(0)) {
				SendAll(dragged, "OnMouseUp");
				dragged = null;
			}
			if (over != null)
				SendAll(over, "OnMouseOver");
			
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
				Send(behaviour, "Update");
			
			live.RemoveAll(o => o.Dead);
			Input.pressed.Clear();
			Input.released.Clear();
			Input.keys.Clear();
			frame++;
		}
		
		static List<MonoBehaviour> Behaviours() {
			return live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}
		
		static bool UnderMouse(GameObject o) {
			MeshCollider collider = (MeshCollider) o.GetComponent(typeof(MeshCollider));
			if (collider == null || collider.sharedMesh == null)
				return false;
			Vector3[] corners = collider.sharedMesh.vertices;
			Vector3 point = Input.mousePosition - o.transform.position;
			return corners.Min(v => v.x) <= point.x && point.x <= corners.Max(v => v.x)
				&& corners.Min(v => v.y) <= point.y && point.y <= corners.Max(v => v.y);
		}
		
		static void SendAll(GameObject o, string message) {
			foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
				Send(behaviour, message);
		}
		
		/// <summary>
		/// As in Unity, the message is found by name from the most-derived type up, private ones too.
		/// </summary>
		static void Send(MonoBehaviour behaviour, string message) {
			const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = behaviour.GetType(); type != null; type = type.BaseType) {
				MethodInfo method = type.GetMethod(message, declared, Type.EmptyTypes);
				if (method != null) {
					method.Invoke(behaviour, null);
					return;
				}
			}
		}
	}
}
