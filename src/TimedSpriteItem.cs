/*
 * A sprite that destroys its object once one second has passed.
 */
using UnityEngine;

public class TimedSpriteItem : SpriteItem {
	
	float deathTimer = 1f;
	
	float currentTime = 0f;
	
	void Update() {
		currentTime += Time.deltaTime;
		
		if (currentTime >= deathTimer) {
			Destroy(gameObject);
		}
	}
	
}
