/*
 * Keeps the static registry of drummers: the lead, the rotation list and the pending removals.
 * Each time the lead finishes its one-second bar, Update restarts it and moves to the next drummer
 * in the rotation. It plays and scores that drummer, signals waiting recorders, then re-sorts the
 * row by x position and lays it out again. Drummers add themselves through AddDrummer, and the
 * first to do so becomes the lead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Village : MonoBehaviour {

	public static List<Drummer> drummerList = new List<Drummer>();
	private static List<Drummer> removedDrummers = new List<Drummer>();
	public static Drummer drummerLead;
	
	public static int currentDrummer;
	
	// Use this for initialization
	void Start () {
		currentDrummer = 0;
		// The lead prefab's Drummer registers itself on Start and becomes drummerLead.
		Instantiate(Resources.Load("prefabs/DrummerLead"));
	}
	
	// Update is called once per frame
	void Update () {
		bool hitBeat = false;
		
		// The time past the bar's end, passed on so every restart stays in step.
		float timeLeft = drummerLead.CurrentTime;
		if (!drummerLead.Playing) {
			hitBeat = true;
			drummerLead.Play(timeLeft);
			drummerLead.NotifyRecorder(timeLeft);
		}
		
		if (drummerList.Count > 0) {
			if (hitBeat) {
				Drummer lastDrummer = drummerList[currentDrummer];
				++currentDrummer;
				
				// A drummer removed before the next one shifts it down by one.
				foreach(Drummer drummer in removedDrummers) {
					// Remove returns false for a drummer not in the list, so an IndexOf result of
					// -1 changes nothing. Removing the drummer at the new index leaves the index
					// as it is, so the drummer after it plays. For example, [A,B,C] at index 2
					// with A removed gives index 1, which is still C.
					int index = drummerList.IndexOf(drummer);
					if (drummerList.Remove(drummer) && index < currentDrummer)
						--currentDrummer;
				}
				removedDrummers.Clear();
				
				if (drummerList.Count > 0) {
					if (currentDrummer >= drummerList.Count)
						currentDrummer = 0;
						
					drummerList[currentDrummer].Play(timeLeft);
					
					Scorer.ScoreMe(currentDrummer, drummerList[currentDrummer]);
					
					foreach(Drummer drummer in drummerList) {
						drummer.NotifyRecorder(timeLeft);
					}
					
					// The sort looks up the drummer that just played afterwards, so currentDrummer
					// still points at it.
					ReorderDrummers();
				}
			}
		}
	}
	
	public static void AddDrummer(Drummer _drummer) {
		// The first registration becomes the lead, moves below the row to (-70, -350) and gets the
		// Spawner that watches it.
		if (drummerLead == null) {
			drummerLead = _drummer;
			drummerLead.name = "DrummerLead";
			drummerLead.leader = true;
			((DragMover)drummerLead.gameObject.GetComponent(typeof(DragMover))).Target = new Vector3(-70f, -350f, 0);
			
			GameObject spawnerObj = new GameObject();
			Spawner mySpawner = (Spawner) spawnerObj.AddComponent(typeof(Spawner));
			mySpawner.drummerLead = drummerLead;
			
		} else {
			drummerList.Add(_drummer);
			ReorderDrummers();
			
			// New drummers join the rotation and start recording at once.
			_drummer.RecordNow();
		}
	}
	
	public static void RemoveDrummer(Drummer myDrummer) {
		// Removals are queued until the next bar start, so Update adjusts the rotation index in
		// one place.
		removedDrummers.Add(myDrummer);
	}
	
	public static void ReorderDrummers() {
		if (drummerList.Count > 0) {
			if (currentDrummer >= drummerList.Count)
				currentDrummer = 0;
			Drummer currDrummer = drummerList[currentDrummer];
			
			drummerList.Sort(new DrummerComparer());
			
			// The current drummer is found again after sorting so the rotation continues from it.
			currentDrummer = drummerList.IndexOf(currDrummer);
			
			// Targets are 150 apart and centred: with 4 drummers, x is -300, -150, 0 and 150.
			int setXPos = 150 * drummerList.Count;
			setXPos = -(setXPos / 2);
			foreach(Drummer drummer in drummerList) {
				((DragMover) drummer.gameObject.GetComponent(typeof(DragMover))).Target
					= new Vector3(setXPos, -160f, 0f);
				setXPos += 150;
			}
		}
	}
	
	public static int GetDrummerCount() {
		return drummerList.Count;
	}
}

public class DrummerComparer : IComparer<Drummer> {
	
	/// <summary>
	/// Orders by x, ascending. A null argument fails the is check and throws ArgumentException.
	/// </summary>
	public int Compare(Drummer x, Drummer y) {
		float xVal, yVal;
		
		if (x is Drummer) {
			xVal = x.transform.position.x;
		} else {
			throw( new System.ArgumentException("Object is not of type Drummer."));
		}
		
		if (y is Drummer) {
			yVal = y.transform.position.x;
		} else {
			throw( new System.ArgumentException("Object is not of type Drummer."));
		}
		
		return xVal.CompareTo(yVal);
		
	}
}
