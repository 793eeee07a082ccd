using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

// Runs the Player (stubs/Player) as its own process, as `dotnet run --project stubs/Player` does: the scene files
// go into a fresh folder that is also the current directory (where the game writes its saves), the input goes to
// standard input, and what the game shows comes back.
public static class Game
{
	// With AGAIN, the Player then runs a second time in the same folder (where the first run left its files) on that input.
	public static string Play(string input, string start = null, Dictionary<string, string> files = null, string again = null)
	{
		// A random name keeps concurrent runs from sharing a folder and its saves.
		string dir = Path.Combine(Path.GetTempPath(), "qasir-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		foreach (var file in files ?? new Dictionary<string, string>())
		{
			string path = Path.Combine(dir, file.Key);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, file.Value);
		}
		// The second run sees the first run's saves, and the two outputs are joined in run order.
		string output = Run(dir, input, start) + (again != null ? Run(dir, again, start) : "");
		Directory.Delete(dir, true);
		return output;
	}

	static string Run(string dir, string input, string start)
	{
		var info = new ProcessStartInfo("dotnet")
		{
			WorkingDirectory = dir,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		info.ArgumentList.Add(typeof(Player.PlayerHost).Assembly.Location);
		info.ArgumentList.Add("--scenes");
		info.ArgumentList.Add(dir);
		if (start != null) info.ArgumentList.Add(start);
		using (Process p = Process.Start(info))
		{
			p.StandardInput.Write(input);
			// Closing standard input marks the end of the script, so the game can finish and exit.
			p.StandardInput.Close();
			// Reading all output before WaitForExit keeps a full pipe from stalling the game.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}
}
