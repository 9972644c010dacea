// Stand-in for Unity's Object, Component, Behaviour, MonoBehaviour, GameObject and Transform: only the
// members the game's scripts call, and the state that the frame loop in Engine.cs reads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		
		/// <summary>
		/// Clones a prefab's template into the scene. Public fields are copied; arrays by value.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject template = (GameObject) original;
			GameObject clone = new GameObject();
			clone.name = template.name + "(Clone)";
			clone.transform.localPosition = template.transform.localPosition;
			foreach (Component part in template.components) {
				Component copy = clone.AddComponent(part.GetType());
				foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = field.GetValue(part);
					field.SetValue(copy, value is Array array ? array.Clone() : value);
				}
			}
			return clone;
		}
		
		/// <summary>
		/// Takes effect at the end of the frame, with the object's children.
		/// </summary>
		public static void Destroy(Object obj) {
			((GameObject) obj).destroyed = true;
		}
	}
	
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return (Renderer) GetComponent(typeof(Renderer)); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		
		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}
	}
	
	public class Behaviour : Component { }
	
	public class MonoBehaviour : Behaviour {
		internal bool started;
	}
	
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		
		public Transform transform { get; }
		
		public GameObject() : this(true) { }
		
		/// <summary>
		/// A prefab's template is not live: it gets no messages.
		/// </summary>
		internal GameObject(bool live) {
			name = "New Game Object";
			transform = new Transform { gameObject = this };
			if (live)
				Engine.live.Add(this);
		}
		
		internal bool Dead {
			get { return destroyed || (transform.parent != null && transform.parent.gameObject.Dead); }
		}
		
		public Component AddComponent(Type type) {
			Component part = (Component) Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			return part;
		}
		
		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}
	}
	
	public class Transform : Component {
		public Vector3 localPosition { get; set; }
		public Transform parent { get; set; }
		
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}
}
