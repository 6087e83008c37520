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

	/// <summary>Writes a PNG's signature and header, which is all the stand-in reads of it.</summary>
	public static void Picture(string file, int width, int height)
	{
		byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, (byte)(width >> 8), (byte)width, 0, 0, (byte)(height >> 8), (byte)height };
		File.WriteAllBytes(file, png);
	}
}
