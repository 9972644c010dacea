// Stand-in for Unity's Mesh, MeshFilter, Renderer, MeshRenderer, Material, Shader, Texture2D,
// MeshCollider and Camera: they hold what the scripts set; nothing is drawn. The example's `show`
// reads them instead.
namespace UnityEngine {
	public class Mesh : Object {
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public int[] triangles { get; set; }
		public Vector3[] normals { get; set; }
	}
	
	public class MeshFilter : Component {
		public Mesh mesh { get; } = new Mesh();
	}
	
	public class Renderer : Component {
		public Material material { get; } = new Material();
	}
	
	public class MeshRenderer : Renderer { }
	
	public class Material : Object {
		public Texture2D mainTexture { get; set; }
		public Shader shader { get; set; }
		public Color color { get; set; }
	}
	
	public class Shader : Object {
		public static Shader Find(string name) {
			return new Shader { name = name };
		}
	}
	
	public class Texture2D : Object { }
	
	/// <summary>
	/// Engine.cs finds the object under the mouse by the bounds of this mesh.
	/// </summary>
	public class MeshCollider : Component {
		public Mesh sharedMesh { get; set; }
	}
	
	/// <summary>
	/// Screen and world points are the same.
	/// </summary>
	public class Camera : Behaviour {
		public static Camera mainCamera { get; } = new Camera();
		
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}
}
