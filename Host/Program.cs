/*
 * The start: sets the data folder, registers the scenes, loads the first one and then plays the commands read from the
 * files named as arguments and from standard input, one a line, until quit or the end of the input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxlaVel.Gaming.Engine;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Data folder: --data DIR, else GAME_DATA, else beside the program. --offline: no network from the start.
		string data = Environment.GetEnvironmentVariable("GAME_DATA");
		List<string> files = new List<string>();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length)
			{
				data = args[++i];
			}
			else if (args[i] == "--offline")
			{
				EngineHost.SetReachability(NetworkReachability.NotReachable);
			}
			else
			{
				files.Add(args[i]);
			}
		}
		if (string.IsNullOrEmpty(data))
		{
			data = Path.Combine(AppContext.BaseDirectory, "data");
		}
		EngineHost.SetPersistentDataPath(data);
		Scenes.RegisterAll();
		EngineHost.LoadScene(_PGS.SceneName);
		// The first frames, so the scene has started before the first command.
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Tick();
		}

		foreach (string file in files)
		{
			foreach (string line in File.ReadAllLines(file))
			{
				if (!Run(line, true))
				{
					return;
				}
			}
		}
		string input;
		while ((input = Console.ReadLine()) != null)
		{
			if (!Run(input, Console.IsInputRedirected))
			{
				return;
			}
		}
	}

	/// <summary>Runs one command line (echoed when it does not come from a person typing); false after quit.</summary>
	static bool Run(string line, bool echo)
	{
		string text = line.Trim();
		if (echo && text.Length > 0 && !text.StartsWith("#"))
		{
			Console.WriteLine("> " + text);
		}
		try
		{
			Commands.Execute(line);
		}
		catch (Exception e)
		{
			// As in the engine's console: the error is printed and the game goes on.
			Console.WriteLine("[error] " + e);
		}
		return !Commands.QuitAsked;
	}
}
