// The example host: `dotnet run --project example [-- --fresh]`, then commands on standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = Path.Combine(Directory.GetCurrentDirectory(), "game.prefs");
		if (Array.IndexOf(args, "--fresh") >= 0 && File.Exists(prefs)) File.Delete(prefs);
		GameScene.Start(prefs);
		Engine.Log = TextWriter.Null;
		if (Array.IndexOf(args, "--log") >= 0) Engine.Log = Console.Error;
		Host.Frames(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Host.Command(line, Console.Out)) break;
		}
		PlayerPrefs.Save();
		return 0;
	}
}
