using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the play host on a command script, with a PlayerPrefs file of its own, and returns what it printed.
static class Host
{
	// The intro ends at 2.95 s, the menu buttons' colliders come on a second later.
	public const string ToMenu = "wait 4\n";
	// A mode opens 1.36 s after its tap, its jump and turn buttons 1.2 s after that.
	public const string ToClassic = ToMenu + "tap button_classicMode\nwait 3\n";
	public const string ToTimeAttack = ToMenu + "tap button_timeAttackMode\nwait 3\n";

	public static string Prefs;

	public static string Run(string script, string prefs = "")
	{
		Prefs = Path.GetTempFileName();
		File.WriteAllText(Prefs, prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Program.Run(new StringReader(script));
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	// A field's value in the lines that `show` printed, one for each show of it.
	public static string[] Shown(string output, string field)
	{
		return Regex.Matches(output, "[ {]" + field + "=([^,}\n]*)").Select(m => m.Groups[1].Value).ToArray();
	}

	// Asserts that the texts appear in the output in this order.
	public static void InOrder(string output, params string[] texts)
	{
		int at = 0;
		foreach (string text in texts)
		{
			int found = output.IndexOf(text, at, StringComparison.Ordinal);
			Assert.True(found >= 0, "missing, or out of order: " + text + "\n" + output);
			at = found + text.Length;
		}
	}
}
