/*
 * Records one bar of player input for a Drummer: after a start delay, each Space press marks one
 * of eight 0.125-second slots over one second. A tracking line slides across while it waits and
 * records. At the end the pattern goes to the drummer, or, if nothing was pressed for a non-lead
 * drummer, the drummer starts a fresh recorder.
 */
using UnityEngine;

public class DrumRecorder : MonoBehaviour {
	
	protected float currentTime;
	private float recDelay;
	
	protected Drummer myDrummer;
	
	protected bool recorded = false;
	
	protected SpriteItem trackingSprite;
	
	private float distOneSec = 300;
	private float distRecStart = 400;
	
	protected bool[] beats = new bool[8];
	
	public Drummer Drummer {
		get{return myDrummer;}
		set {
			myDrummer = value;
			// A long wait that holds until Drummer.NotifyRecorder calls ReadyToRecord at the start
			// of a bar.
			recDelay = 30f;
		}
	}
	
	// set our location
	void Start () {
		transform.position = new Vector3(-400, 100, -2);
	}
	
	// Update is called once per frame
	void Update () {
		if (trackingSprite != null) {
			// The line sits at x = 400 − recDelay·300: 40 with 1.2 s left, 400 when recording
			// starts and 700 when it ends.
			trackingSprite.transform.localPosition = new Vector3(distRecStart - recDelay * distOneSec, 0, -1);
		}
		
		recDelay -= Time.deltaTime;
		
		if (recDelay <= 0) {
			currentTime += Time.deltaTime;
			
			// Eight slots per second, so currentTime 0.3 gives slot 2.
			int beatIndex = Mathf.FloorToInt(currentTime * 8);
			if (beatIndex >= 0 && beatIndex < beats.Length && Input.GetKeyDown(KeyCode.Space)) {
				beats[beatIndex] = true;
				recorded = true;
			}
			
			if (beatIndex >= beats.Length) {
				if (recorded || myDrummer == Village.drummerLead) {
					beats.CopyTo(myDrummer.beatList, 0);
				} else {
					myDrummer.RecordNow();
				}
				// The tracking sprite is a child, so it is destroyed along with this object.
				Destroy(gameObject);
			}
		}
	}
	
	public void ReadyToRecord(float _usedTime) {
		recDelay = 1.2f;
		currentTime = 0;
		
		GameObject trackingObject = new GameObject();
		trackingSprite = (SpriteItem) trackingObject.AddComponent(typeof(SpriteItem));
		
		trackingSprite.height = 200;
		trackingSprite.width = 40;
		trackingSprite.spritePath = "Sprites/RecLine";
		trackingSprite.transform.parent = transform;
		trackingSprite.transform.localPosition = new Vector3(0, 0, -1);
	}
}
