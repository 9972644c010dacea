using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches the game rests on. The Spawner, Scorer and sprite tests run the game's
/// scripts in this process, on the stand-in's frames.
/// </summary>
public class RuleTests {
	[Fact]
	public void SpawnerChoosesTheTypeByHitsOnceAPatternAndNoNinth() {
		// The leader comes from its prefab; the Step runs its Start before the checks.
		Object.Instantiate(Resources.Load("Prefabs/DrummerLead"));
		Engine.Step();
		
		(int[] steps, string spawned)[] checks = [
			([], ""), ([0], "Drummer1"), ([0], ""), ([0, 1], "Drummer1"), ([0, 1, 2], "Drummer2"),
			([0, 1, 2, 3, 4], "Drummer2"), ([0, 1, 2, 3, 4, 5], "Drummer3"), ([0, 1, 2, 3, 4, 5, 6, 7], "Drummer3"),
			([7], "Drummer1"), ([1, 3, 5], "Drummer2"), ([0, 1, 2, 3, 4, 5, 6], "")
		];
		// Each check is one bar of 60 frames after the one before. Repeating the previous pattern
		// spawns nothing, and the last check spawns nothing since eight have come.
		foreach ((int[] steps, string spawned) in checks) {
			// Eight steps, true where the check lists the step.
			Village.drummerLead.beatList = Enumerable.Range(0, 8).Select(steps.Contains).ToArray();
			List<GameObject> before = Engine.Live.ToList();
			for (int frame = 0; frame < 60; frame++)
				Engine.Step();
			// The names spawned in this bar without "(Clone)", joined; an empty string means none.
			Assert.Equal(spawned, string.Concat(Engine.Live.Except(before).Where(o => o.name.StartsWith("Drummer")).Select(o => o.name.Replace("(Clone)", ""))));
		}
		Assert.Equal(8, Village.GetDrummerCount());
	}
	
	[Fact]
	public void ScoreGlowsOverEachMatchedSlotAndAllEightOnceEachStandsAtItsOwn() {
		new GameObject().AddComponent(typeof(Scorer));
		Engine.Step();
		// Private statics read by reflection, so these names must match Scorer's fields.
		List<bool[]> patterns = (List<bool[]>) typeof(Scorer).GetField("beatPatterns", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		List<string> types = (List<string>) typeof(Scorer).GetField("beatLovers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		// A villager of the slot's type with the slot's pattern, its odd (flip 1) or even (0) steps flipped.
		Drummer Villager(int slot, int flip) {
			// step % 2 is never -1, so flip -1 leaves the slot's pattern unchanged.
			return new Drummer { recName = types[slot], beatList = patterns[slot].Select((beat, step) => beat ^ step % 2 == flip).ToArray() };
		}
		
		// Odd steps don't count; a match at another slot glows, but not toward the win.
		Assert.Contains(SlotX(0), Glows(1, Villager(0, 1)));
		Assert.DoesNotContain(SlotX(0), Glows(0, Villager(0, 0)));
		for (int slot = 1; slot < 8; slot++)
			Assert.Contains(SlotX(slot), Glows(slot, Villager(slot, -1)));
		// A villager with an empty type makes no glow.
		Assert.Empty(Glows(0, new Drummer { recName = "" }));
		
		Assert.Contains(SlotX(0), Glows(0, Villager(0, -1)));
		Assert.Equal(Enumerable.Range(0, 8).Select(SlotX), Glows(0, new Drummer { recName = "" }));
		
		// Glows last about a second, so 62 frames outlive them all.
		for (int frame = 0; frame < 62; frame++)
			Engine.Step();
		Assert.DoesNotContain(Engine.Live, o => o.name == "MatchGlow(Clone)");
	}
	
	static float SlotX(int slot) {
		// Slot centres: slot 0 at -687.5, slot 7 at 537.5, 175 apart.
		return -600 + slot * 175 - 87.5f;
	}
	
	static float[] Glows(int index, Drummer villager) {
		List<GameObject> before = Engine.Live.ToList();
		Scorer.ScoreMe(index, villager);
		return Engine.Live.Except(before).Select(o => o.transform.position.x).ToArray();
	}
	
	[Fact]
	public void TimedAnimatedSpriteAnimatesAndIsGoneAfterASecond() {
		GameObject spriteObject = new GameObject();
		TimedAnimatedSpriteItem sprite = (TimedAnimatedSpriteItem) spriteObject.AddComponent(typeof(TimedAnimatedSpriteItem));
		sprite.width = 175;
		sprite.height = 100;
		sprite.spritePath = "Sprites/MatchGlow";
		sprite.framesPerLine = 4;
		sprite.numAnims = 1;
		Engine.Step();
		Mesh mesh = ((MeshFilter) spriteObject.GetComponent(typeof(MeshFilter))).mesh;
		
		List<float> columns = new List<float>();
		// With framesPerLine 4 the uv x steps by a quarter of the sheet.
		for (int frame = 0; frame < 58; frame++) {
			columns.Add(mesh.uv[0].x);
			Engine.Step();
		}
		Assert.Equal([0, 0.25f, 0.5f, 0.75f], columns.Distinct().Order());
		// 59 steps so far leave it live; two more and it is gone.
		Assert.Contains(spriteObject, Engine.Live);
		Engine.Step();
		Engine.Step();
		Assert.DoesNotContain(spriteObject, Engine.Live);
	}
	
	[Fact]
	public void VillagerThatPressesNothingRecordsAgainAndSilentLeaderKeepsAnEmptyBar() {
		// The second right-click with no steps has the leader record an empty bar.
		string[] output = Play.Run([.. Play.RecordLeader(180, 180, 0), .. Play.Space(600, 2), .. Play.RecordLeader(900, 900), (1200, "show")]);
		
		// No Drum1 before 12 s: the bar readied at frame 180 had no press from Drummer1, and its
		// only hit comes in the bar from frame 600.
		Assert.DoesNotContain(Play.Sounds(output, 0, 12), line => line.Contains("Drum1"));
		Assert.Equal(["13.117 DrummerLead Sounds/Lead1", "13.367 Drummer1(Clone) Sounds/Drum1a"], Play.Sounds(output, 13, 14));
		Assert.NotEmpty(Play.Sounds(output, 17, 17.2));
		Assert.DoesNotContain(Play.Sounds(output, 17.2, 20), line => line.Contains("Lead"));
	}
	
	[Fact]
	public void LeaderDroppedHighIsNotDismissedAndEasesBack() {
		string[] output = Play.Run([
			(180, "mouse -20 -300"), (180, "press 0"), (190, "mouse -20 400"), (200, "show"), (200, "release 0"), (330, "show")
		]);
		
		Assert.True(Play.Near(Play.Shown(output, "DrummerLead")[0], -68, 359));
		Assert.True(Play.Near(Play.Shown(output, "DrummerLead")[1], -70, -350));
	}
}
