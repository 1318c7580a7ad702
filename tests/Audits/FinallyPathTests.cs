using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// Where the command-line audit's dataflow takes an exception that runs a finally: on to the
	/// enclosing catch or out of the method, not to the statement after the try.
	/// </summary>
	public class FinallyPathTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void ExceptionGoesOnFromTheFinallyToTheEnclosingCatch()
		{
			Assert.Equal(new[] { "MANR@T.cs:6", "MANR@T.cs:8" },
				m_velbero.Violations("public string Label(object item) { string text = null; try { text = \"x\" + item.ToString(); } finally { System.Console.WriteLine(\"done\"); } return text.Trim(); }\n"
					+ "        public void Inside(object item) { string text = null; try { text = \"x\" + item.ToString(); } finally { System.Console.WriteLine(text.Length); } }\n"
					+ "        public string Nested(object item) { string text = null; try { try { text = \"x\" + item.ToString(); } finally { System.Console.WriteLine(\"done\"); } return text.Trim(); }\n"
					+ "            catch (System.Exception) { return text.Trim(); } }",
					"+MANR"));
		}

		/// <summary>An exception a call throws out of the method through a finally is no way out of a loop or past a call, as one outside a try is not; the finally's copy a return alone reaches takes nothing from the try's unreachable end.</summary>
		[Fact]
		public void ExceptionLeavingTheMethodKeepsLoopAndRecursionFindings()
		{
			Assert.Equal(new[] { "IL@T.cs:5", "IR@T.cs:6", "IR@T.cs:7" },
				m_velbero.Violations("public void Serve() { while (true) { try { System.Console.WriteLine(\"a\"); } finally { System.Console.WriteLine(\"b\"); } } }\n"
					+ "        public void Again(int n) { try { System.Console.WriteLine(n); } finally { System.Console.WriteLine(\"f\"); } Again(n); }\n"
					+ "        public int Back(int n) { try { return Back(n); } finally { System.Console.WriteLine(\"f\"); } }",
					"+IL", "+IR"));
		}

		/// <summary>A copy made before a try still holds after its finally, so comparing the two variables gives the same result each time; not where a finally or a catch changes the copy.</summary>
		[Fact]
		public void CopyHoldsAcrossTheTryUnlessAFinallyOrCatchChangesIt()
		{
			Assert.Equal(new[] { "CSR@T.cs:5" },
				m_velbero.Violations("public int Kept(int n) { int m = n; try { System.Console.WriteLine(); } finally { System.Console.WriteLine(); } if (m == n) { return 1; } return 0; }\n"
					+ "        public int Changed(int n) { int m = n; try { System.Console.WriteLine(); } finally { m = 2; } if (m == n) { return 1; } return 0; }\n"
					+ "        public int Caught(int n) { int m = n; try { System.Console.WriteLine(); } catch (System.Exception) { m = 2; } if (m == n) { return 1; } return 0; }",
					"+CSR"));
		}
	}
}
