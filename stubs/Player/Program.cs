// Stands in for the Unity player: the command line `Player [--scenes DIR] [START]`, reading lines from standard input.
using System;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scenes = ".";
			string start = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--scenes" && i + 1 < args.Length) scenes = args[++i];
				else if (start == null) start = args[i];
				else
				{
					Console.Error.WriteLine("usage: Player [--scenes DIR] [START]");
					return 2;
				}
			}
			PlayerHost.Run(scenes, start, Console.In, Console.Out);
			return 0;
		}
	}
}
