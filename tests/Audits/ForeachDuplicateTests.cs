/*
 * Runs DC over classes whose method sums, with foreach, the amounts above a fee, naming the loop
 * variable differently in each class. It checks that equal bodies make one fragment whether they
 * share a file or are in two. It also checks that changing one operator removes the finding, and
 * that RC treats a lock on the loop variable as a lock.
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// DC through the command-line start on method bodies that loop with foreach, whose loop variable
	/// the body reads.
	/// </summary>
	public class ForeachDuplicateTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		static string Class(string name, string method, string item, string op = "-")
		{
			return "    public class " + name + "\n    {\n        public decimal " + method + "(decimal[] amounts, decimal fee)\n        {\n"
				+ "            decimal sum = 0m;\n            int seen = 0;\n"
				+ "            foreach (decimal " + item + " in amounts)\n            {\n"
				+ "                if (" + item + " > fee)\n                {\n                    sum = sum + (" + item + " " + op + " fee);\n                }\n"
				+ "                seen = seen + 1;\n            }\n"
				+ "            if (seen > 0)\n            {\n                sum = sum / seen;\n            }\n"
				+ "            return sum;\n        }\n    }\n";
		}

		static string[] Lines(string text)
		{
			return text.Split('\n').Where(l => l.Length > 0).ToArray();
		}

		[Fact]
		public void SameForeachBodiesAreOneFragment()
		{
			// Front names its loop variable a and Back names it v; the bodies still make one
			// fragment.
			string text = m_velbero.Run("namespace Tills\n{\n" + Class("Front", "Average", "a") + Class("Back", "Mean", "v") + "}\n", "+DC");

			string file = Path.Combine(m_velbero.Dir, "T.cs");
			Assert.Equal(new[] { "DC [severity 1] " + file + ":6: Duplicated code", file + ":6: Duplicated code: 1", file + ":27: Duplicated code: 2" },
				Lines(text));
		}

		[Fact]
		public void SameForeachBodiesInTwoFilesAndNamespacesAreOneFragment()
		{
			string back = Path.Combine(m_velbero.Dir, "Back.cs");
			// Back is written to its own file, in another namespace, before the run over T.cs.
			File.WriteAllText(back, "namespace Shop\n{\n" + Class("Back", "Mean", "v") + "}\n");

			string[] lines = Lines(m_velbero.Run("namespace Tills\n{\n" + Class("Front", "Average", "a") + "}\n", "+DC", "--p", "depth=3"));

			Assert.Equal(3, lines.Length);
			Assert.Contains(lines, l => l.StartsWith(Path.Combine(m_velbero.Dir, "T.cs") + ":6: Duplicated code: "));
			Assert.Contains(lines, l => l.StartsWith(back + ":6: Duplicated code: "));
		}

		[Fact]
		public void ForeachBodiesDifferingInAnOperatorAreNotReported()
		{
			// Back adds the fee where Front subtracts it, so nothing is printed.
			Assert.Empty(Lines(m_velbero.Run("namespace Tills\n{\n" + Class("Front", "Average", "a") + Class("Back", "Mean", "v", "+") + "}\n", "+DC", "--p", "depth=3")));
		}

		[Fact]
		public void LockOnTheLoopVariableIsALock()
		{
			// m_count is written under lock (name) and read and written outside it
			Assert.Equal(new[] { "RC@T.cs:5" }, m_velbero.Violations("private int m_count;\n"
				+ "public void Count(System.Collections.Generic.List<string> names) { foreach (string name in names) { m_count = m_count + name.Length; lock (name) { m_count++; } } }", "+RC"));
		}
	}
}
