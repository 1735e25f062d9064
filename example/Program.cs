/*
 * Builds a GameScene with a CommandRunner over it, then prints the runner's Show text after each
 * command line until the game asks to quit, input ends or Run returns false.
 */
using System;
using UnityEngine;

// Starts the game: an optional WIDTHxHEIGHT sets the screen, then commands are read one a line.
public static class Program
{
	public static void Main(string[] args)
	{
		string[] size = args.Length > 0 ? args[0].Split('x') : new string[0];
		int width, height;
		// "800x600" gives 800 by 600; no argument, another number of parts or a non-number leaves
		// the resolution alone.
		if (size.Length == 2 && int.TryParse(size[0], out width) && int.TryParse(size[1], out height))
			Screen.SetResolution(width, height, true);
		CommandRunner runner = new CommandRunner(new GameScene());
		CommandRunner.Frames(2);
		Console.WriteLine("Commands: tap NAME, find NAME, back, wait SECONDS, drag DX DY, pinch PIXELS, show, quit");
		Console.Write(runner.Show());
		string line;
		while (!EngineStandIn.QuitRequested && (line = Console.ReadLine()) != null && runner.Run(line))
			Console.Write(runner.Show());
		if (EngineStandIn.QuitRequested)
			Console.WriteLine("The game asked to quit.");
	}
}
