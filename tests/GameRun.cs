using System;
using System.Diagnostics;
using System.IO;
using Play;

/// <summary>
/// Starts the game the way the README's start command does: the game-server stand-in on a free
/// loopback port (once for all tests), then play's scene with a fresh save folder.
/// </summary>
static class GameRun
{
	static string serverUrl;
	static Process server;

	public static string ServerUrl
	{
		get
		{
			if (serverUrl == null)
			{
				string bin = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
				string tfm = Path.GetFileName(bin);
				string configuration = Path.GetFileName(Path.GetDirectoryName(bin));
				string dll = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/ConfigServer/bin", configuration, tfm, "ConfigServer.dll"));
				ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port 0 --state \"" + NewFolder() + "\"");
				info.RedirectStandardOutput = true;
				info.UseShellExecute = false;
				server = Process.Start(info);
				AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch (Exception) { } };
				string line = server.StandardOutput.ReadLine();
				serverUrl = line.Substring(line.IndexOf("http"));
			}
			return serverUrl;
		}
	}

	public static string NewFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "bird-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>A first start: no save, so the tutorial runs.</summary>
	public static string StartFresh()
	{
		return Host.Start(NewFolder(), ServerUrl);
	}

	/// <summary>A start with the tutorial done (skipped, as its button does), on the main panel.</summary>
	public static string StartAfterTutorial(string dir = null)
	{
		string output = Host.Start(dir ?? NewFolder(), ServerUrl);
		return output + Run("call TutorialScene SkipTutorial", "wait 1");
	}

	/// <summary>The same with the day's attendance diary put away unclaimed.</summary>
	public static string StartOnMain(string dir = null)
	{
		return StartAfterTutorial(dir) + Run("call AttendancePanel SetActive false");
	}

	/// <summary>Runs commands in order and returns all they printed.</summary>
	public static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
		{
			output += Host.Run(command);
		}
		return output;
	}

	public static string Show()
	{
		return Host.Run("show");
	}
}
