using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The command-line audit on an access with several indexes (every index read, by the rules that
	/// walk the tree and by the dataflow), and the names DCL's detail lines list.
	/// </summary>
	public class IndexAccessTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary> The lines printed for one class T holding the members, "ID line: message" (a detail line without its ID). </summary>
		string[] Lines(string[] ids, params string[] members)
		{
			string text = m_velbero.Run("namespace Demo\n{\n    public class T\n    {\n        " + string.Join("\n        ", members) + "\n    }\n}\n", ids.Select(id => "+" + id).ToArray());
			string file = Path.Combine(m_velbero.Dir, "T.cs") + ":";
			return text.Split('\n').Where(l => l.Contains(file)).Select(l => (l.Contains(" [severity ") ? l.Substring(0, l.IndexOf(' ') + 1) : "") + l.Substring(l.IndexOf(file) + file.Length)).ToArray();
		}

		[Fact]
		public void EveryIndexOfAnAccessIsRead()
		{
			Assert.Equal(new[] { "DBZ 8: Division by zero" },
				Lines(new[] { "IVNU", "ULVFP", "DBZ" },
					"int[,] cells = new int[2, 2];",
					"public int Sum(int[,] m, int n) { int s = 0; for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) s += m[i, j]; return s; }",
					"public int Cell(int a, int b) { return cells[a, b]; }",
					"public int Corner(int d) { int z = 0; return cells[1, d / z]; }"));
		}

		[Fact]
		public void SplitClassDetailsListTheNamesOfEachGroup()
		{
			string[] details = Lines(new[] { "DCL" }, "int count, total;", "string name;",
				"public void Add(int p) { count++; total += p; }", "public void Rename(string n) { name = n; }")
				.Where(l => l.Contains(": 1, ") || l.Contains(": 2, ")).Select(l => string.Join(", ", l.Substring(l.IndexOf(", ") + 2).Split(',').Select(n => n.Trim()).OrderBy(n => n, System.StringComparer.Ordinal))).OrderBy(l => l, System.StringComparer.Ordinal).ToArray();
			Assert.Equal(new[] { "Add", "Rename", "count, total", "name" }, details);
		}
	}
}
