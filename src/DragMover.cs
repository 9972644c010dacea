/*
 * Lets the player drag a drummer with the mouse, and otherwise eases it toward a target set
 * through Target, usually by Village's layout. Releasing a non-leader above 250 or below -250
 * unregisters it and sends it walking off to the left, where it is destroyed past x -1000. Once
 * that final walk starts, finalWalk locks the target.
 */
using UnityEngine;

public class DragMover : MonoBehaviour {
	
	protected bool moving;
	protected Mesh moverMesh;
	protected MeshCollider myCollider;
	protected Vector3 startingOffset;
	protected bool finalWalk;
	protected Vector3 target;
	protected bool firstEntrance = true;
	
	void Start() {
		myCollider = (MeshCollider)gameObject.AddComponent(typeof(MeshCollider));
	}
	
	void Update() {
		// The collider gets the sprite mesh only after a MeshFilter exists, which SpriteItem adds
		// in its own Start.
		if (moverMesh == null && gameObject.GetComponent(typeof(MeshFilter)) != null) {
			MeshFilter myMeshFilter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
			myCollider.sharedMesh = myMeshFilter.mesh;
			moverMesh = myCollider.sharedMesh;
		}
		
		if (moving) {
			// Subtracting the grab offset from OnMouseDown keeps the sprite from jumping under the
			// pointer.
			Vector3 screenPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(screenPos.x - startingOffset.x, 
											 screenPos.y - startingOffset.y,
											 0);
		} else {
			Vector3 step;
			Vector3 tDist = target - transform.position;
			if (tDist.magnitude > 10) {
				// Moves a tenth of the remaining distance each frame, so 100 units away gives a
				// step of 10, and stops within 10 units. The entrance and exit walks use a fixed 2
				// units per frame instead.
				step = (target - transform.position) / 10;
				if (firstEntrance || finalWalk) {
					step.Normalize();
					step *= 2;
				}
				transform.position += step;
			} else {
				firstEntrance = false;
			}
		}
		
		if (transform.position.x < -1000f)
			Destroy(gameObject);
	}
	
	void OnMouseDown() {
		startingOffset = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition) - transform.position;
	}
	
	void OnMouseDrag() {
		moving = true;	
	}
	
	void OnMouseUp() {
		moving = false;	
		
		// Every object with this component needs a Drummer beside it.
		Drummer myDrummer = (Drummer)GetComponent(typeof(Drummer));
		
		if (!myDrummer.leader) {
			if (transform.position.y > 250.0f || transform.position.y < -250.0f) {
				float yTarget;
				if (transform.position.y > 0.0f) {
					yTarget = 250.0f;
				} else {
					yTarget = -250;
				}
				finalWalk = true;
				target = new Vector3(-1200.0f, yTarget, 0.0f);
				Village.RemoveDrummer(myDrummer);
			}
			
			Village.ReorderDrummers();
		}
	}
	
	public Vector3 Target{
		set{if (!finalWalk) target = value;}
	}
	
}
