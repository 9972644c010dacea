/*
 * Plays a drummer's eight-step pattern once per bar when Village calls Play, alternating two clips
 * on hit steps and choosing sprite animation rows. It registers itself with Village on Start. It
 * also creates recorders, which fill beatList and whose start it signals through NotifyRecorder.
 */
using UnityEngine;

public class Drummer : MonoBehaviour {
	
	public bool leader;
	public string soundPath1;
	public string soundPath2;
	public string recName;
	
	protected AudioClip myAudio1;
	protected AudioClip myAudio2;
	protected AudioSource myAudioSource;
	
	protected float currentTime;
	protected float beatTime;
	protected int currentBeat;
	protected int beatOff;
	
	protected DrumRecorder notifyRecorder;
	
	protected bool playing;
	
	public bool[] beatList = new bool[8];
	
	public float CurrentTime {
		get{return currentTime;}
	}
	
	public float TimeLeft {
		// The bar lasts 8 × 0.125 = 1 second, so at step 3 with 0.05 s elapsed this gives 0.575.
		get{return 1.0f - (currentTime + (beatTime * currentBeat));}
	}
	
	public bool Playing {
		get{return playing;}
	}
	
	// Use this for initialization
	void Start () {
		myAudio1 = (AudioClip) Resources.Load(soundPath1);
		myAudio2 = (AudioClip) Resources.Load(soundPath2);
		myAudioSource = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		
		beatOff = 0;
		currentTime = 0;
		currentBeat = 0;
		// Eight steps of 0.125 s give a one-second bar.
		beatTime = 0.125f;
		
		playing = false;
		// Cleared before registering, because AddDrummer sets it to true for the first drummer.
		leader = false;
		Village.AddDrummer(this);
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		
		// currentTime keeps counting while not playing. Village reads it and passes it back to
		// Play, so the overshoot carries into the next bar.
		if (currentTime >= beatTime && playing) {
			bool hitBeat = false;
			if (beatList[currentBeat]) {
				// beatOff counts hits so the clips alternate: the first hit uses clip 1 and the
				// second uses clip 2.
				if (beatOff % 2 == 0)
					myAudioSource.PlayOneShot(myAudio1);
				else
					myAudioSource.PlayOneShot(myAudio2);
				hitBeat = true;
				beatOff++;
			}
			
			// Step 0 picks row 0 on a hit or row 1 on a rest. Later steps change row only on a
			// hit, to row 2.
			if (currentBeat == 0) {
				AnimatedSpriteItem mySprite = (AnimatedSpriteItem) GetComponent(typeof(AnimatedSpriteItem));
				if (hitBeat) {
					mySprite.PlayAnim(0);
				} else {
					mySprite.PlayAnim(1);
				}
			} else if (hitBeat) {
				AnimatedSpriteItem mySprite = (AnimatedSpriteItem) GetComponent(typeof(AnimatedSpriteItem));
				mySprite.PlayAnim(2);
			}
			
			// Subtracting keeps the overshoot instead of dropping it.
			currentTime -= beatTime;
			++currentBeat;
			
			if (currentBeat >= beatList.Length)
				playing = false;
		}
	}
	
	public void Play(float _currentTime) {
		playing = true;
		currentTime = _currentTime;
		currentBeat = 0;
		beatOff = 0;
	}
	
	public void NotifyRecorder(float _currentTime) {
		if (notifyRecorder != null) {
			notifyRecorder.ReadyToRecord(_currentTime);
			// Cleared so each recorder is started only once.
			notifyRecorder = null;
		}
	}
	
	public void OnMouseOver() {
		// Right-clicking the leader re-records it unless a recorder is already waiting.
		if (Input.GetMouseButtonDown(1) && notifyRecorder == null && leader) {
			RecordNow();
		}
	}
	
	public void RecordNow() {
		GameObject recorderObj = (GameObject) Instantiate(Resources.Load("Prefabs/" + recName));
		DrumRecorder myRecorder = (DrumRecorder) recorderObj.GetComponent(typeof(DrumRecorder));
		notifyRecorder = myRecorder;
		// Setting Drummer gives the recorder its long initial delay.
		myRecorder.Drummer = this;
	}
}
