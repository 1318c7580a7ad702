using System.IO;
using System.Linq;

namespace Elrevia.Together.Tests.Engine
{
	/// <summary>
	/// A folder of its own for one test, holding the C# source T.cs, audited through the command-line
	/// start (velbero FOLDER options); the folder goes when the test ends.
	/// </summary>
	sealed class VelberoFolder : System.IDisposable
	{
		internal readonly string Dir = Path.Combine(Path.GetTempPath(), "velbero-" + System.Guid.NewGuid().ToString("N"));

		internal VelberoFolder()
		{
			Directory.CreateDirectory(Dir);
		}

		public void Dispose()
		{
			Directory.Delete(Dir, true);
		}

		internal string Source(string source)
		{
			File.WriteAllText(Path.Combine(Dir, "T.cs"), source);
			return Dir;
		}

		/// <summary> What the program prints on standard output for the source. </summary>
		internal string Run(string source, params string[] options)
		{
			Source(source);
			var output = new StringWriter();
			TextWriter saved = System.Console.Out;
			System.Console.SetOut(output);
			try
			{
				com.elrevia.velbero.cli.Program.Main(new[] { Dir }.Concat(options).ToArray());
			}
			finally
			{
				System.Console.SetOut(saved);
			}
			return output.ToString();
		}

		/// <summary> "ID@file:line" of each violation printed for one class holding the members. </summary>
		internal string[] Violations(string members, params string[] options)
		{
			string text = Run("namespace Demo\n{\n    public class T\n    {\n        " + members + "\n    }\n}\n", options);
			return text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + "@"
				+ Path.GetFileName(l.Substring(l.IndexOf("] ") + 2, l.IndexOf(": ") - l.IndexOf("] ") - 2))).ToArray();
		}
	}
}
