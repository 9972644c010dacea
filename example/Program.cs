// The host's part, in place of a Unity scene: makes the scene object with Village and Scorer, then reads
// one command a line until the end of input, steps frames of 1/60 s and passes input to the stand-in.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

class Program {
	static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		GameObject scene = new GameObject();
		scene.AddComponent(typeof(Village));
		scene.AddComponent(typeof(Scorer));
		
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.FirstOrDefault()) {
			case "wait":
				for (int frames = (int) Math.Round(float.Parse(words[1]) * 60); frames > 0; frames--)
					Engine.Step();
				break;
			case "mouse":
				Engine.MoveMouse(float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "press":
				Engine.Press(int.Parse(words[1]));
				break;
			case "release":
				Engine.Release(int.Parse(words[1]));
				break;
			case "key":
				Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
				break;
			case "show":
				Show();
				break;
			case null:
				break;
			default:
				Console.WriteLine("commands: wait S, mouse X Y, press B, release B, key space, show");
				break;
			}
		}
	}
	
	/// <summary>
	/// In place of the screen: each live sprite's name, world position, texture and UV rectangle.
	/// </summary>
	static void Show() {
		foreach (GameObject sprite in Engine.Live) {
			MeshFilter filter = (MeshFilter) sprite.GetComponent(typeof(MeshFilter));
			if (filter == null)
				continue;
			Vector3 at = sprite.transform.position;
			Vector2[] uv = filter.mesh.uv;
			Texture2D texture = ((Renderer) sprite.GetComponent(typeof(Renderer))).material.mainTexture;
			Console.WriteLine($"{sprite.name} at {at.x:0.#} {at.y:0.#} {texture.name} uv {uv.Min(p => p.x):0.###} {uv.Min(p => p.y):0.###} {uv.Max(p => p.x):0.###} {uv.Max(p => p.y):0.###}");
		}
	}
}
