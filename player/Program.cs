// The player: does what the engine's player does for the game. It builds the scene, runs frames
// and feeds the commands a person types, one a line (see README.md).
using System;

namespace Player
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string prefs = "prefs.txt";
			int seed = 0;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--prefs")
					prefs = args[i + 1];
				if (args[i] == "--seed")
					seed = int.Parse(args[i + 1]);
			}
			Game game = new Game(prefs, seed);
			string line;
			while (!game.quit && (line = Console.ReadLine()) != null)
				game.Do(line);
		}
	}
}
