/*
 * Animates a sprite sheet by moving the quad's UV window over a grid of framesPerLine columns and
 * numAnims rows, one row per animation. MyStart shows frame 0 of restLine, MyUpdate steps one
 * frame per frameTime and falls back to restLine after a row ends, and PlayAnim switches rows from
 * outside.
 */
using UnityEngine;

public class AnimatedSpriteItem : SpriteItem {
	
	public int framesPerLine;
	public int numAnims;
	public int restLine;
	public float frameTime = 0.03125f;
	
	private int currentAnim;
	private int currentFrame;
	private float currentTime;
	
	protected override void MyStart () {
		base.MyStart ();
		
		currentAnim = restLine;
		currentFrame = 0;
		currentTime = 0;
		
		// Each cell spans 1/framesPerLine by 1/numAnims of the texture: with 4 columns and 3 rows,
		// frame 1 of row 2 covers x 0.25 to 0.5 and y 0.667 to 1.
		float xStart	= currentFrame	* (1.0f / framesPerLine);
		float xEnd		= (currentFrame + 1) * (1.0f / framesPerLine);
		float yStart	= currentAnim	* (1.0f / numAnims);
		float yEnd		= (currentAnim + 1)	* (1.0f / numAnims);
		
		myMesh.uv = new Vector2[] {
			new Vector2(xStart, yStart),
			new Vector2(xEnd,	yStart),
			new Vector2(xStart, yEnd),
			new Vector2(xEnd,	yEnd)
		};
	}
	
	protected override void MyUpdate () {
		base.MyUpdate ();
		
		currentTime += Time.deltaTime;
		
		// A loop rather than an if, so a long frame steps several frames and keeps the leftover
		// time.
		while (currentTime >= frameTime) {
			++currentFrame;
			
			if (currentFrame >= framesPerLine) {
				currentFrame = 0;
				currentAnim = restLine;
			}
			
			float xStart	= currentFrame	* (1.0f / framesPerLine);
			float xEnd		= (currentFrame + 1) * (1.0f / framesPerLine);
			float yStart	= currentAnim	* (1.0f / numAnims);
			float yEnd		= (currentAnim + 1)	* (1.0f / numAnims);
		
			myMesh.uv = new Vector2[] {
				new Vector2(xStart, yStart),
				new Vector2(xEnd,	yStart),
				new Vector2(xStart, yEnd),
				new Vector2(xEnd,	yEnd)
			};
			
			currentTime -= frameTime;
		}
	}
	
	public void PlayAnim(int _sequence) {
		currentTime = 0f;
		// Set to -1 so the next step's increment lands on frame 0 of the new row.
		currentFrame = -1;
		currentAnim = _sequence;
	}

}
