/*
 * Runs DC over classes built by Class, whose method averages an array using locals, a for loop and
 * an if/else, and compares the printed lines: the finding first, then one detail per copy. Equal
 * bodies must make one fragment, whether they share a file or sit in two files and namespaces.
 * Bodies that differ in one expression must make none.
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// DC through the command-line start on method bodies that declare locals and a for loop's counter.
	/// </summary>
	public class DeclarationDuplicateTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		static string Class(string name, string method, string addLimit = "total + limit")
		{
			return "    public class " + name + "\n    {\n        public int " + method + "(int[] prices, int limit)\n        {\n"
				+ "            int total = 0;\n            int count = 0;\n"
				+ "            for (int i = 0; i < prices.Length; i++)\n            {\n"
				+ "                if (prices[i] > limit)\n                {\n                    total = " + addLimit + ";\n                }\n"
				+ "                else\n                {\n                    total = total + prices[i];\n                }\n"
				+ "                count = count + 1;\n            }\n"
				+ "            if (count > 0)\n            {\n                total = total / count;\n            }\n"
				+ "            return total;\n        }\n    }\n";
		}

		static string[] Lines(string text)
		{
			return text.Split('\n').Where(l => l.Length > 0).ToArray();
		}

		[Fact]
		public void SameBodiesWithDeclarationsAreOneFragment()
		{
			string text = m_velbero.Run("namespace Shops\n{\n" + Class("Cart", "Average") + Class("Till", "Mean") + "}\n", "+DC");

			string file = Path.Combine(m_velbero.Dir, "T.cs");
			// Expects one finding on the first copy, then numbered detail lines for the copies in
			// Cart and Till.
			Assert.Equal(new[] { "DC [severity 1] " + file + ":6: Duplicated code", file + ":6: Duplicated code: 1", file + ":31: Duplicated code: 2" },
				Lines(text));
		}

		[Fact]
		public void SameBodiesInTwoFilesAndNamespacesAreOneFragment()
		{
			string till = Path.Combine(m_velbero.Dir, "Till.cs");
			File.WriteAllText(till, "namespace Stores\n{\n" + Class("Till", "Mean") + "}\n");

			// Till.cs was written beside T.cs just before, so this run sees both files.
			string text = m_velbero.Run("namespace Shops\n{\n" + Class("Cart", "Average") + "}\n", "+DC", "--p", "depth=3");

			// which of the two files heads the finding varies from run to run
			string file = Path.Combine(m_velbero.Dir, "T.cs");
			string[] lines = Lines(text);
			// The output must be exactly three lines: the finding and one detail for each file.
			Assert.Equal(3, lines.Length);
			Assert.Contains(lines, l => l.StartsWith(file + ":6: Duplicated code: "));
			Assert.Contains(lines, l => l.StartsWith(till + ":6: Duplicated code: "));
		}

		[Theory]
		[InlineData("total - limit")]
		[InlineData("total + count")]
		public void BodiesThatDifferAreNotReported(string addLimit)
		{
			// Till's then branch either subtracts limit or adds count instead of limit, so its
			// body no longer matches Cart's and nothing is printed.
			string text = m_velbero.Run("namespace Shops\n{\n" + Class("Cart", "Average") + Class("Till", "Mean", addLimit) + "}\n", "+DC", "--p", "depth=3");

			Assert.Empty(Lines(text));
		}
	}
}
