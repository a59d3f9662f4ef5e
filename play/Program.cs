using System;

namespace Play
{
	/// <summary>
	/// play [--data DIR] [--server URL]: starts the game and reads commands from standard input, one
	/// a line (blank lines and # comments skipped), printing each command and its output:
	///   call Type[#n][.field...] Method [args...]   a button: a public method of the n-th Type
	///   set Type[#n] field[.field...] value          a field or property (a Text/InputField: its text)
	///   text Type[#n] field value                    the same, for a text
	///   key Escape                                   a key press, then a frame
	///   click x y                                    a tap at a screen point (pixels), then a frame
	///   wait seconds                                 frames for that much time
	///   show                                         the panels on screen, wallet, round, last alert
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = null, server = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data")
					data = args[i + 1];
				else if (args[i] == "--server")
					server = args[i + 1];
			}
			Console.Write(Host.Start(data, server));
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				Console.WriteLine("> " + line);
				Console.Write(Host.Run(line));
			}
			return 0;
		}
	}
}
