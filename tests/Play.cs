using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player as its command line would ("deals alice"), with the commands typed; returns what it printed.</summary>
static class Play {
	public static string Run(string commandLine, params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			string[] args = commandLine.Split(' ');
			Game.Start(args[0], args.Length > 1 ? args[1] : null);
			foreach (string command in commands) Game.Do(command);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
