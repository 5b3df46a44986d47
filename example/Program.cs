// The start: opens a scene (MainMenu by default) and runs the game from text commands on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Open(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
			Commands.Run(line);
	}
}
