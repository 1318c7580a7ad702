// The program's start (together.exe): plays the IDE's part for the folders of the build, with no IDE.
// It starts the platform as the Visual Studio package does (HostSession.Start), says the licence's
// answer, the product's name as the IDE's About box asks the package for it, and which plug-ins
// loaded; then opens a project folder and lists or runs actions (one after the other in the same
// session, e.g. a copy and its paste), dispatches a main menu id,
// or draws a diagram to a PNG. Run as a user starts it, it first does the installer's part.
using System;
using Microsoft.Win32;

namespace Elrevia.Stubs.Host
{
	public static class Program
	{
		private const string Usage = "usage: together <project folder> [--actions [element] | --run <action> [element [destination]] [--run ...] | --menu <id> [file:offset] | --png <diagram> <file.png>]";

		/// <summary>Where the requirements plug-in (CaliberRmTgNet) reads its options; the installer writes its InstallDir there.</summary>
		private const string CaliberOptionsKey = "Software\\ExampleVendor\\CaliberRM for Together VS .NET\\2.0\\Options";

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length == 0 || args[0].StartsWith("--"))
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}
			Install();
			HostSession.Start();
			HostSession.Started(Console.Out);
			try
			{
				if (HostSession.OpenProject(args[0]) == null)
					Console.WriteLine("no model support for " + args[0]);
				if (args.Length > 1 && args[1] == "--actions")
					HostSession.ListActions(args.Length > 2 ? args[2] : null, Console.Out);
				else if (args.Length > 2 && args[1] == "--run")
					for (int i = 1, next; i + 1 < args.Length; i = next)
					{
						next = Array.IndexOf(args, "--run", i + 1);
						next = next < 0 ? args.Length : next;
						Console.WriteLine(HostSession.Run(args[i + 1], next > i + 2 ? args[i + 2] : null, next > i + 3 ? args[i + 3] : null));
					}
				else if (args.Length > 2 && args[1] == "--menu")
					Console.WriteLine(HostSession.Menu(uint.Parse(args[2]), args.Length > 3 ? args[3] : null));
				else if (args.Length > 3 && args[1] == "--png")
					Console.WriteLine(HostSession.Png(args[2], args[3]));
				else if (args.Length > 1)
				{
					Console.Error.WriteLine(Usage);
					return 2;
				}
			}
			catch (ArgumentException e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
			finally
			{
				HostSession.CloseProject();
			}
			return 0;
		}

		/// <summary>The installer's part: the folder the program runs from is where the plug-ins' files ship (CaliberRmTgNet's Report).</summary>
		private static void Install()
		{
			using (RegistryKey options = Registry.CurrentUser.CreateSubKey(CaliberOptionsKey))
				if (options.GetValue("InstallDir") == null)
					options.SetValue("InstallDir", AppDomain.CurrentDomain.BaseDirectory);
		}
	}
}
