// Stand-in for Unity's Resources, AudioClip and AudioSource. Assets are read from the Resources folder
// beside the build: a .prefab is plain text, one component a line (type, then field=value pairs); a
// .png gives a Texture2D and a .wav an AudioClip, named by path. Sounds are printed, not played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Resources {
		static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		
		/// <summary>
		/// The path is without extension and, as in Unity, ignores case. Null where no file is found.
		/// </summary>
		public static Object Load(string path) {
			if (loaded.TryGetValue(path, out Object asset))
				return asset;
			foreach (string file in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories)) {
				string assetPath = Path.ChangeExtension(Path.GetRelativePath(folder, file), null).Replace('\\', '/');
				if (string.Equals(assetPath, path, StringComparison.OrdinalIgnoreCase)) {
					switch (Path.GetExtension(file)) {
					case ".prefab":
						asset = LoadPrefab(file);
						break;
					case ".png":
						asset = new Texture2D { name = assetPath };
						break;
					default:
						asset = new AudioClip { name = assetPath };
						break;
					}
					return loaded[path] = asset;
				}
			}
			return null;
		}
		
		static GameObject LoadPrefab(string file) {
			GameObject template = new GameObject(false) { name = Path.GetFileNameWithoutExtension(file) };
			foreach (string line in File.ReadAllLines(file)) {
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(words[0])).First(t => t != null);
				Component part = template.AddComponent(type);
				foreach (string pair in words.Skip(1)) {
					string[] fieldValue = pair.Split('=');
					FieldInfo field = type.GetField(fieldValue[0]);
					field.SetValue(part, Convert.ChangeType(fieldValue[1], field.FieldType, CultureInfo.InvariantCulture));
				}
			}
			return template;
		}
	}
	
	public class AudioClip : Object { }
	
	public class AudioSource : Behaviour {
		/// <summary>
		/// Prints the time, the playing object and the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:0.000} {1} {2}", Engine.frame / 60f, name, clip.name));
		}
	}
}
