/*
 * Draws a quad of width by height with its origin at the lower-left corner, textured from
 * spritePath in Resources. Start and Update only forward to MyStart and MyUpdate so subclasses can
 * extend them. width, height and spritePath must be set before Start builds the mesh.
 */
using UnityEngine;

public class SpriteItem : MonoBehaviour {
	
	public int width;
	public int height;
	public string spritePath;
	
	protected Mesh myMesh;
	
	// Use this for initialization
	void Start () {
		MyStart();
	}
	
	protected virtual void MyStart () {
		SetupGraphics();
	}
	
	// Update is called once per frame
	void Update () {
		MyUpdate();
	}
	
	protected virtual void MyUpdate () {
		
	}
	
	void SetupGraphics() {
		Vector3[] verts = new Vector3[4];
		Vector3[] normals = new Vector3[4];
		Vector2[] uvs = new Vector2[4];
		int[] triangles = new int[6];
		float offset = 0;
		
		verts[0] = new Vector3(0, 0, 0);
		verts[1] = new Vector3(width + offset, 0, 0);
		verts[2] = new Vector3(0, height + offset, 0);
		verts[3] = new Vector3(width, height, 0);
		
		int i;
		for (i = 0; i < normals.Length; i++) {
			// Normals point along -z, toward a camera looking along +z.
			normals[i] = Vector3.back;
		}
		
		uvs[0] = new Vector2(0, 0);
		uvs[1] = new Vector2(1, 0);
		uvs[2] = new Vector2(0, 1);
		uvs[3] = new Vector2(1, 1);
		
		// Two triangles, 0-2-3 and 0-3-1, cover the quad.
		triangles[0] = 0;
		triangles[1] = 2;
		triangles[2] = 3;
		triangles[3] = 0;
		triangles[4] = 3;
		triangles[5] = 1;
		
		gameObject.AddComponent(typeof(MeshRenderer));
		MeshFilter myFilter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
		// Subclasses rewrite myMesh.uv to show only part of the texture.
		myMesh = myFilter.mesh;
		myMesh.vertices = verts;
		myMesh.triangles = triangles;
		myMesh.uv = uvs;
		myMesh.normals = normals;
		
		Texture2D myTexture = (Texture2D) Resources.Load(spritePath);
		renderer.material.mainTexture = myTexture;
		renderer.material.shader = Shader.Find ("Transparent/Diffuse");
		renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}
}
