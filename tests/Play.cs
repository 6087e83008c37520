using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene and PlayerPrefs are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>Runs the player on a fresh scene with these commands, "favs" as given, and returns
	/// what it printed.</summary>
	public static string Run(string commands, string favs = null, string resources = null)
	{
		PlayerPrefs.DeleteAll();
		if (favs != null) PlayerPrefs.SetString("favs", favs);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Player.Run(new StringReader(commands), resources); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>A copy of the shipped resources with another config.</summary>
	public static string Resources(string config)
	{
		string dir = Path.Combine(Path.GetTempPath(), "recipes-" + Guid.NewGuid());
		string shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(dir, Path.GetRelativePath(shipped, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		File.WriteAllText(Path.Combine(dir, "config.txt"), config);
		return dir;
	}
}
