/*
 * The command-line start of the audit: velbero FOLDER [options]. The C# files under FOLDER are read
 * into the source model, converted to the program tree and handed with the options to
 * core.Loader.startAudit; each namespace that holds source code is a root of the audit, as in the QA
 * run, so the package analyzers (DC) see it. Without "--inspector" the audit inspector runs; without
 * "--plugins" the audit manifest beside the program is read. With "--report" core.misc.Loader runs
 * the audit and hands the violations to the reporters, which write the file named with "--f".
 */
using System.Collections.Generic;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.cli
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			if (args.Length == 0 || args[0].StartsWith("-") || args[0].StartsWith("+") || !System.IO.Directory.Exists(args[0]))
			{
				com.elrevia.velbero.core.Loader.startAudit(null, null, new[] { "--help" });
				return;
			}
			AptModel model = new com.elrevia.velbero.converter.SciToApt(com.tormera.openapi.sci.SciModelAccess.openFolder(args[0])).convertModel();
			var project = new com.elrevia.velbero.core.misc.Project(System.IO.Path.GetFileName(System.IO.Path.GetFullPath(args[0])), model, true, AptObject.CSHARP_LANGUAGE);
			foreach (AptPackage p in model.getPackages())
				if (p.hasSources())
					project.addDeclaration(p);
			var options = new List<string>(args).GetRange(1, args.Length - 1);
			if (!options.Contains("--inspector"))
				options.AddRange(new[] { "--inspector", "Audit" });
			if (!options.Contains("--plugins"))
				options.AddRange(new[] { "--plugins", System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "audit", "velbero.xml") });
			if (options.Contains("--report"))
				try { com.elrevia.velbero.core.misc.Loader.startAudit(project, options.ToArray()); }
				// misc.Loader's usage throws a bare java.lang.Exception after the usage text; the run
				// then ends as core.Loader's usage ends it, with exit code 1.
				catch (java.lang.Exception e) when (e.GetType() == typeof(java.lang.Exception)) { System.Environment.Exit(1); }
			else
				com.elrevia.velbero.core.Loader.startAudit(model, project, options.ToArray());
		}
	}
}
