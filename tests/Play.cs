using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using Xunit;

// In-process tests share the game's statics; the runs of the example don't, but stay in line with them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the built example as a player would, with commands at given frames of 1/60 s. Bars start at
/// frames 60n; a recorder readied at bar start B takes Space at step k in frame B + 76 + 7.5k.
/// </summary>
static class Play {
	public static string[] Run(IEnumerable<(int frame, string command)> script) {
		StringBuilder input = new StringBuilder();
		int now = 0;
		foreach ((int frame, string command) in script) {
			if (frame > now)
				input.AppendLine(FormattableString.Invariant($"wait {(frame - now) / 60.0}"));
			now = Math.Max(now, frame);
			input.AppendLine(command);
		}
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll") {
			WorkingDirectory = AppContext.BaseDirectory,
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		using Process game = Process.Start(start);
		game.StandardInput.Write(input);
		game.StandardInput.Close();
		string output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		Assert.Equal(0, game.ExitCode);
		return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}
	
	/// <summary>
	/// Right-clicks the leader at frame `click`; its recorder is readied at the bar starting at `bar`.
	/// </summary>
	public static (int, string)[] RecordLeader(int click, int bar, params int[] steps) {
		return [(click, "mouse -20 -300"), (click, "press 1"), (click + 1, "release 1"), .. Space(bar, steps)];
	}
	
	public static (int, string)[] Space(int bar, params int[] steps) {
		return steps.Select(k => (bar + 76 + 15 * k / 2, "key space")).ToArray();
	}
	
	/// <summary>
	/// The leader records one hit (Drummer1 comes), then with Drummer1 three (Drummer2 comes), and
	/// Drummer2 records step 6. From frame 840 the two take turns at x -150 and 0.
	/// </summary>
	public static readonly (int, string)[] TwoVillagers = [.. RecordLeader(180, 180, 0), .. RecordLeader(390, 420, 0, 2, 4), .. Space(660, 6)];
	
	/// <summary>
	/// The sounds from `from` seconds up to `to`, as printed: time, object, clip.
	/// </summary>
	public static string[] Sounds(string[] output, double from, double to) {
		return output.Where(line => line.Contains(" Sounds/")).Where(line => {
			double time = double.Parse(line.Split(' ')[0], CultureInfo.InvariantCulture);
			return from <= time && time < to;
		}).ToArray();
	}
	
	/// <summary>
	/// The `show` lines of one object, in order: name, at, x, y, texture, uv, x0, y0, x1, y1.
	/// </summary>
	public static string[][] Shown(string[] output, string name) {
		return output.Where(line => line.StartsWith(name + " at ")).Select(line => line.Split(' ')).ToArray();
	}
	
	public static bool Near(string[] shown, float x, float y) {
		return Math.Abs(float.Parse(shown[2], CultureInfo.InvariantCulture) - x) <= 10
			&& Math.Abs(float.Parse(shown[3], CultureInfo.InvariantCulture) - y) <= 10;
	}
}
