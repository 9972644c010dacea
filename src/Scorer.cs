/*
 * Holds eight target patterns, each tied to a recorder prefab name, and checks a drummer against
 * them each time Village plays it. A match spawns a glow over that target's slot. When every
 * target has been matched by the drummer at the same rotation index, all eight slots glow. The
 * state is static and filled by Start, which must run before ScoreMe.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scorer : MonoBehaviour {
	
	private static List<bool[]> beatPatterns;
	private static List<string> beatLovers;
	
	static bool[] allRight = new bool[8];
	
	static bool winwin = false;
	
	// Use this for initialization
	void Start () {
		beatLovers = new List<string>();
		beatLovers.Add("BeatRecorder2");
		beatLovers.Add("BeatRecorder3");
		beatLovers.Add("BeatRecorder4");
		beatLovers.Add("BeatRecorder4");
		beatLovers.Add("BeatRecorder2");
		beatLovers.Add("BeatRecorder3");
		beatLovers.Add("BeatRecorder3");
		beatLovers.Add("BeatRecorder4");
		
		beatPatterns = new List<bool[]>();
		for (int i = 0; i < beatLovers.Count; i++) {
			beatPatterns.Add(new bool[8]);
			// Only even steps can be set, each true when r is 51 to 99, which is 49 of the 100
			// values. Odd steps are always false.
			for (int j = 0; j < 8; j += 2) {
				int r = Random.Range(0, 100);
				if (r > 50) {
					beatPatterns[i][j] = true;
				} else {
					beatPatterns[i][j] = false;
				}
				beatPatterns[i][j + 1] = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void ScoreMe(int _index, Drummer _drummer) {
		if (!winwin) {
			for (int i = 0; i < beatLovers.Count; i++) {
				if (_drummer.recName == beatLovers[i]) {
					bool goodMatch = true;
					
					// Compares only the four even steps, matching how the patterns are generated.
					for (int j = 0; j < 4; j++) {
						if (beatPatterns[i][j * 2] != _drummer.beatList[j * 2]) {
							goodMatch = false;
							break;
						}
					}
					
					if (goodMatch) {
						GameObject glow = (GameObject) Instantiate(Resources.Load("Prefabs/MatchGlow"));
						// Slots are 175 apart: slot 0 sits at x -687.5 and slot 7 at 537.5.
						glow.transform.position = new Vector3(-600 + (i * 175) - 87.5f, 200, 0);
						// A match counts toward the win only when the drummer sits at the same
						// index as the target.
						if (i == _index) {
							allRight[i] = true;
						}
					}
				}
			}
		}
		
		// After a win, matching is skipped and every later call makes all eight slots glow again.
		winwin = true;
		
		foreach (bool winned in allRight) {
			if (!winned) {
				winwin = false;
			}
		}
		
		if (winwin) {
			for (int i = 0; i < beatLovers.Count; i++) {
				GameObject glow = (GameObject) Instantiate(Resources.Load("Prefabs/MatchGlow"));
				glow.transform.position = new Vector3(-600 + (i * 175) - 87.5f, 200, 0);
			}
		}
	}
}
