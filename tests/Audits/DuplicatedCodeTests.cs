/*
 * Runs DC through the command line over classes built from repeated arithmetic statements, and
 * checks when equal method bodies are reported as one duplicated fragment. One test reads the
 * statement graph directly: it builds the model from a folder with SciToApt and asks APTDAG which
 * variables each statement reads. RunAfter adds a DBZ run and puts one extra statement before the
 * shared code in one class. This checks that the fragment is not widened to take in code that a
 * preceding call may change.
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// DC through the command-line start: the method bodies of a namespace's classes compared when the
	/// namespace is analyzed.
	/// </summary>
	public class DuplicatedCodeTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		static string Class(string name, string method)
		{
			// Sixteen statements cycle through the operators by i % 3: i = 1 gives "-", 2 gives
			// "*" and 3 gives "+". So the body reads total = total - 1, total = total * 2, total =
			// total + 3, and so on.
			string body = string.Concat(Enumerable.Range(1, 16).Select(i => "            total = total " + "+-*"[i % 3] + " " + i + ";\n"));
			return "    public class " + name + "\n    {\n        private int total;\n\n        public void " + method + "(int v)\n        {\n"
				+ body + "            if (v > 0) total = 0;\n        }\n    }\n";
		}

		[Fact]
		public void SameBodyInTwoClassesOfANamespaceIsReportedOnce()
		{
			string text = m_velbero.Run("namespace Demo\n{\n" + Class("Orders", "Add") + Class("Invoices", "Book") + "}\n", "+DC", "--p", "depth=3");

			string file = Path.Combine(m_velbero.Dir, "T.cs");
			Assert.Equal(new[] { "DC [severity 1] " + file + ":8: Duplicated code", file + ":8: Duplicated code: 1", file + ":33: Duplicated code: 2" },
				text.Split('\n').Where(l => l.Length > 0).ToArray());
		}

		[Fact]
		public void BodiesWritingOneFieldInAnotherOrderAreNotReported()
		{
			string Body(string name, string first, string second)
			{
				// Eleven statements on d follow the two writes to a, so the bodies differ only in
				// the order of those two writes.
				string rest = string.Concat(Enumerable.Range(1, 11).Select(i => "            d = d " + "+-*"[i % 3] + " " + i + ";\n"));
				return "    public class " + name + "\n    {\n        private int a, b, c, d;\n\n        public void M(int v)\n        {\n"
					+ "            a = " + first + ";\n            a = " + second + ";\n" + rest + "            if (v > 0) d = 0;\n        }\n    }\n";
			}
			// Orders writes b + c and then -b to a, and Invoices does the reverse; no finding is
			// expected.
			string text = m_velbero.Run("namespace Demo\n{\n" + Body("Orders", "b + c", "-b") + Body("Invoices", "-b", "b + c") + "}\n", "+DC", "--p", "depth=3");

			Assert.Empty(text.Split('\n').Where(l => l.Length > 0));
		}

		[Fact]
		public void StatementsOfOneFormListTheVariablesTheyReadInTheSameOrder()
		{
			// Source writes the class and returns the folder the model is then read from.
			string dir = m_velbero.Source("class T { int a, b, c, d, e, f; void M() { a = b - c * d + e / f; f = e - d * c + b / a; } }");
			var model = new com.elrevia.velbero.converter.SciToApt(com.tormera.openapi.sci.SciModelAccess.openFolder(dir)).convertModel();
			var dag = new com.elrevia.velbero.audit.dc.APTDAG(model.findClass("T").getMethods()[0].getBody().getStatements());

			// getUsed lists the variables each statement reads in the order they appear on its
			// right side: "b c d e f" for the first statement and "e d c b a" for the second.
			Assert.Equal(new[] { "b c d e f", "e d c b a" }, new[] { 0, 1 }.Select(n => string.Join(" ", dag.getUsed(n).Select(v => v.getName()))).ToArray());
		}

		/// <summary>
		/// What DC prints, with a dataflow rule run first, for two classes whose method M runs the same
		/// if, which writes count, and seven statements after it, in the first class after a statement
		/// of its own.
		/// </summary>
		string[] RunAfter(string first, string statement)
		{
			string Body(string name, string start)
			{
				// statement is a format string: {0} takes the operator chosen by i % 3 and {1}
				// takes the number i.
				string rest = string.Concat(Enumerable.Range(1, 7).Select(i => "            " + string.Format(statement, "+-*"[i % 3], i) + "\n"));
				return "    public class " + name + "\n    {\n        private int total, count;\n        private Box box;\n\n"
					+ "        private int Bump() { total++; box = new Box(); return total; }\n\n        public void M(int v)\n        {\n"
					+ start + "            if (v > 0) { count = count * 3; count = count + 1; }\n" + rest + "        }\n    }\n";
			}
			// Box is declared first so that its field size can be read. Only Orders gets the extra
			// first statement, so in both classes the shared code starts at the if.
			string text = m_velbero.Run("namespace Demo\n{\n    public class Box { public int size; }\n" + Body("Orders", "            " + first + "\n") + Body("Invoices", "") + "}\n",
				"+DBZ", "+DC", "--p", "depth=3");
			return text.Split('\n').Where(l => l.Length > 0).ToArray();
		}

		[Fact]
		public void RunReadingAFieldThatACallBeforeItWritesIsNotWidened()
		{
			// A declaration that calls nothing leaves the match in place. With Bump before the
			// run, which writes total and box, no finding is printed.
			Assert.NotEmpty(RunAfter("int k = 5;", "total = total {0} box.size + {1};"));
			Assert.Empty(RunAfter("int k = Bump();", "total = total {0} box.size + {1};"));
		}

		[Fact]
		public void CallBeforeARunMayWriteAFieldOfABuiltInTypeButNotAParameter()
		{
			// Runs over total alone also vanish after Bump. A run over count and the parameter v
			// is still reported with Bump before it.
			Assert.Empty(RunAfter("int k = Bump();", "total = total {0} {1};"));
			Assert.NotEmpty(RunAfter("int k = Bump();", "count = count {0} v + {1};"));
		}
	}
}
