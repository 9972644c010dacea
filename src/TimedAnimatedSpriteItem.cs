/*
 * Plays like AnimatedSpriteItem, but destroys its object one second after updates begin.
 */
using UnityEngine;

public class TimedAnimatedSpriteItem : AnimatedSpriteItem {
	
	float currentDeathTime = 0f;
	float deathTimer = 1f;
	
	protected override void MyUpdate () {
		base.MyUpdate();
		
		currentDeathTime += Time.deltaTime;
		
		if (currentDeathTime >= deathTimer) {
			Destroy(gameObject);
		}
	}
}
