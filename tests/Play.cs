using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the start does: a saved state of the test's own, a scene, then commands.
static class Play
{
	/// <summary>Saves "key=value ..." as the player's state, in English, and loads the scene.</summary>
	public static void Start(string scene, string saved = "", string culture = "en-US")
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		PlayerPrefs.DeleteAll();
		foreach (string[] pair in saved.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		Host.Execute("load " + scene);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public static string Run(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { foreach (string command in commands) Host.Execute(command); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static GameObject Find(string path) { return Engine.Find(path).FirstOrDefault(); }
	public static int Saved(string key) { return PlayerPrefs.GetInt(key, 0); }
	public static string Text(string path) { return Find(path).GetComponent<tk2dTextMesh>().text; }

	/// <summary>The message a box has typed in full, its line breaks taken out.</summary>
	public static string Typed(string box)
	{
		Host.Execute("wait 40");
		return Text(box + "/type_writer/text_mesh").Replace("\n", "");
	}
}
