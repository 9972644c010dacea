/*
 * Once per second, reads the lead drummer's pattern and spawns one of three drummer prefabs by how
 * many steps are set: 1 to 2, 3 to 5 or 6 to 8, and none for zero. It spawns only while fewer than
 * eight drummers are in the rotation. It does not spawn the same prefab twice in a row unless the
 * pattern changed since the last check.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner : MonoBehaviour {
	
	List<string> beatLovers;
	float currentTime = 0f;
	
	public Drummer drummerLead;
	
	bool[] lastBeatList = new bool[8];
	
	int lastSpawned = -1;
	
	float checkTimer = 1f;
	
	// Use this for initialization
	void Start () {
		beatLovers = new List<string>();
		beatLovers.Add("Prefabs/Drummer1");
		beatLovers.Add("Prefabs/Drummer2");
		beatLovers.Add("Prefabs/Drummer3");
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;
		
		// A loop so a frame that spans several checks catches up.
		while (currentTime >= checkTimer) {
			currentTime -= checkTimer;
			int numBeats = 0;
			bool sameBeats = true;
			int i = 0;
			foreach(bool beat in drummerLead.beatList) {
				if (beat) numBeats++;
				if (beat != lastBeatList[i]) {
					sameBeats = false;
				}
				i++;
			}
			
			int spawnIndex = -1;
			switch (numBeats) {
			case 1:
			case 2:
				spawnIndex = 0;
				break;
			case 3:
			case 4:
			case 5:
				spawnIndex = 1;
				break;
			case 6:
			case 7:
			case 8:
				spawnIndex = 2;
				break;
			}
			
			// A changed pattern allows the same prefab to spawn again.
			if (!sameBeats) {
				lastSpawned = -1;
			}
			
			drummerLead.beatList.CopyTo(lastBeatList, 0);
			if (spawnIndex >= 0 && Village.GetDrummerCount() < 8 && lastSpawned != spawnIndex) {
				Instantiate(Resources.Load(beatLovers[spawnIndex]));
				lastSpawned = spawnIndex;
			}
		}
	}
}
