/*
 * Tests drive the game by text commands. Fresh clears static flags that outlive a run before
 * calling Game.Start, and Then points Console.Out at a buffer while Game.Run handles each command,
 * restoring it even if a command throws.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's commands on a fresh run and returns all it printed.</summary>
public static class Play
{
	public static string Fresh(params string[] commands)
	{
		DialogManager.isShowing = false;
		Dialog.isShowing = false;
		VideoController.animationsPlayed = 0;
		Game.Start();
		return Then(commands);
	}

	public static string Then(params string[] commands)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string c in commands) output.WriteLine(Game.Run(c));
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
