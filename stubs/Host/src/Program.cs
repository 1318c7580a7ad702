using System;

namespace Elrevia.Stubs.Host
{
	public static class Program
	{
		private const string Usage = "usage: together <project folder> [--actions [element] | --run <action> [element] | --menu <id> [file:offset] | --png <diagram> <file.png>]";

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length == 0 || args[0].StartsWith("--"))
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}
			HostSession.Start();
			Console.WriteLine("licence: " + (HostSession.LicenseValid ? "valid" : "refused"));
			foreach (Type plugin in Elrevia.Together.Core.Plugin.PluginManager.PluginTypes)
				Console.WriteLine("loaded " + plugin.FullName);
			if (HostSession.OpenProject(args[0]) == null)
				Console.WriteLine("no model support for " + args[0]);
			try
			{
				if (args.Length > 1 && args[1] == "--actions")
					HostSession.ListActions(args.Length > 2 ? args[2] : null, Console.Out);
				else if (args.Length > 2 && args[1] == "--run")
					Console.WriteLine(HostSession.Run(args[2], args.Length > 3 ? args[3] : null));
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
	}
}
