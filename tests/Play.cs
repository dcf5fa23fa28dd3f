using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player and returns what it printed.</summary>
static class Play {
	/// <summary>Starts it as its command line would ("deals alice"), then runs the commands typed.</summary>
	public static string Run(string commandLine, params string[] commands) {
		string[] args = commandLine.Split(' ');
		return Capture(() => Game.Start(args[0], args.Length > 1 ? args[1] : null)) + Do(commands);
	}

	/// <summary>Saves the game's level first ("BallBounce", 2).</summary>
	public static string At(string game, int level, string commandLine, params string[] commands) {
		UnityEngine.PlayerPrefs.SetInt(game + "Level", level);
		return Run(commandLine, commands);
	}

	public static string Gui => string.Join(" | ", UnityEngine.GUILayout.drawn);

	public static string Do(params string[] commands) => Capture(() => Array.ForEach(commands, Game.Do));

	static string Capture(Action run) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			run();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
