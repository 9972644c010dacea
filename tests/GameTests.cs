using System.Linq;
using Xunit;

/// <summary>
/// One test for each thing the game does, each through a run of the example.
/// </summary>
public class GameTests {
	[Fact]
	public void LeaderComesWalksToItsPlaceAndPlaysSilentBars() {
		string[] output = Play.Run([(1, "show"), (180, "show")]);
		
		// Exactly the two show lines and no sound line, as the leader's bars are silent.
		Assert.Equal(2, output.Length);
		Assert.True(Play.Near(Play.Shown(output, "DrummerLead")[0], 0, 0));
		Assert.True(Play.Near(Play.Shown(output, "DrummerLead")[1], -70, -350));
	}
	
	[Fact]
	public void RightClickedLeaderRecordsAndPlaysItsBarAlternatingSounds() {
		// Steps 0 and 4 are 4 × 7.5 = 30 frames apart, so the recorded bar sounds every 0.5 s.
		string[] output = Play.Run([.. Play.RecordLeader(180, 180, 0, 4), (200, "show"), (480, "show")]);
		
		// Fields 2 and 3 of a show line are the x and y.
		Assert.Equal(["-400", "100"], Play.Shown(output, "BeatRecorder1(Clone)")[0][2..4]);
		Assert.Empty(Play.Sounds(output, 0, 5.2));
		Assert.Equal([
			"6.117 DrummerLead Sounds/Lead1", "6.617 DrummerLead Sounds/Lead2",
			"7.117 DrummerLead Sounds/Lead1", "7.617 DrummerLead Sounds/Lead2"
		], Play.Sounds(output, 6, 8));
	}
	
	[Fact]
	public void TwoHitsBringOneDrummer1WhileThePatternStays() {
		string[] output = Play.Run([.. Play.RecordLeader(180, 180, 0, 4), (900, "show")]);
		
		// A single Drummer1 over the whole run: the same pattern does not spawn a second one.
		Assert.Equal(["DrummerLead", "Drummer1(Clone)"], output.Where(line => line.StartsWith("Drummer")).Select(line => line.Split(' ')[0]));
	}
	
	[Fact]
	public void NewVillagerTakesItsPlaceAndRecordsWithItsOwnRecorder() {
		string[] output = Play.Run([.. Play.RecordLeader(180, 180, 0), (440, "show"), .. Play.Space(420, 2), (720, "show")]);
		
		Assert.Single(Play.Shown(output, "BeatRecorder2(Clone)"));
		Assert.True(Play.Near(Play.Shown(output, "Drummer1(Clone)")[1], -75, -160));
		// Drum1 was recorded at step 2: 2 × 7.5 = 15 frames, so 0.25 s after the leader's step 0.
		Assert.Equal(["10.117 DrummerLead Sounds/Lead1", "10.367 Drummer1(Clone) Sounds/Drum1a"], Play.Sounds(output, 10, 11));
	}
	
	[Fact]
	public void VillagersTakeTurnsLeftToRightBesideTheLeader() {
		string[] output = Play.Run([.. Play.TwoVillagers, (1080, "show")]);
		
		Assert.True(Play.Near(Play.Shown(output, "Drummer1(Clone)")[0], -150, -160));
		Assert.True(Play.Near(Play.Shown(output, "Drummer2(Clone)")[0], 0, -160));
		Assert.Equal([
			"14.117 DrummerLead Sounds/Lead1", "14.117 Drummer1(Clone) Sounds/Drum1a",
			"14.367 DrummerLead Sounds/Lead2", "14.367 Drummer1(Clone) Sounds/Drum1b",
			"14.617 DrummerLead Sounds/Lead1", "14.617 Drummer1(Clone) Sounds/Drum1a",
			"15.117 DrummerLead Sounds/Lead1", "15.367 DrummerLead Sounds/Lead2",
			"15.617 DrummerLead Sounds/Lead1", "15.867 Drummer2(Clone) Sounds/Drum2a",
			"16.117 DrummerLead Sounds/Lead1", "16.117 Drummer1(Clone) Sounds/Drum1a"
		], Play.Sounds(output, 14, 16.2));
	}
	
	[Fact]
	public void DraggedVillagerGoesFirstAndOneDroppedHighWalksOff() {
		string[] output = Play.Run([
			.. Play.TwoVillagers,
			(1080, "mouse 50 -100"), (1080, "press 0"), (1090, "mouse -600 -100"), (1100, "release 0"), (1200, "show"),
			(1210, "mouse 40 -100"), (1210, "press 0"), (1220, "mouse 40 400"), (1230, "release 0"), (1250, "show"),
			(1300, "show"), (1900, "show")
		]);
		
		Assert.True(Play.Near(Play.Shown(output, "Drummer2(Clone)")[0], -150, -160));
		Assert.True(Play.Near(Play.Shown(output, "Drummer1(Clone)")[0], 0, -160));
		// Show 2 is at frame 1300: with Drummer1 gone, Drummer2 stands alone at -75.
		Assert.True(Play.Near(Play.Shown(output, "Drummer2(Clone)")[2], -75, -160));
		// Four shows but three with Drummer1: by frame 1900 it has walked off.
		Assert.Equal(3, Play.Shown(output, "Drummer1(Clone)").Length);
		
		// With a Drummer3 third, Drummer1 is sent off in Drummer2's bar: the next bar is Drummer3's.
		output = Play.Run([
			.. Play.TwoVillagers, .. Play.RecordLeader(930, 960, 0, 1, 2, 3, 4, 5), .. Play.Space(1200, 1),
			(1330, "mouse -170 -100"), (1330, "press 0"), (1340, "mouse -170 400"), (1350, "release 0"), (1440, "show")
		]);
		Assert.Equal(["23.233 Drummer3(Clone) Sounds/Drum3a"], Play.Sounds(output, 23, 24).Where(line => !line.Contains("Lead")));
	}
	
	[Fact]
	public void SheetShowsTheHitRowsThenTheRestRow() {
		string[] output = Play.Run([.. Play.RecordLeader(180, 180, 0, 4), (372, "show"), (390, "show"), (402, "show")]);
		
		string[][] leader = Play.Shown(output, "DrummerLead");
		Assert.Equal("Sprites/Lead", leader[0][4]);
		// Fields 7 and 9 are the uv x0 and x1; each frame of the sheet is a third of its width.
		Assert.Equal(["0", "0.333"], [leader[0][7], leader[0][9]]);
		Assert.Equal(["0.333", "0.667"], [leader[1][7], leader[1][9]]);
		Assert.Equal(["0.667", "1"], [leader[2][7], leader[2][9]]);
	}
}
