using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The command-line audit on a rectangular array's indexes, a loop inside a try with a finally,
	/// and a break or continue that leaves a try through its finally.
	/// </summary>
	public class TryLoopArrayTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary>An index inside its dimension is no finding when another dimension is shorter; a loop in a try keeps IL; a break runs the finally.</summary>
		[Fact]
		public void RectangularIndexLoopInTryAndBreakThroughFinally()
		{
			Assert.Equal(new[] { "AIOR@T.cs:7", "IL@T.cs:8", "IL@T.cs:9" },
				m_velbero.Violations("public int Cell() { int[,] cells = new int[2, 4]; return cells[1, 3]; }\n"
					+ "        public int Row() { int sum = 0; int[,] cells = new int[3, 5]; for (int j = 0; j < 5; j++) { sum += cells[0, j]; } return sum; }\n"
					+ "        public int Outside() { int[,] cells = new int[2, 4]; return cells[1, 4]; }\n"
					+ "        public void Count() { int i = 0; try { while (i < 10) System.Console.WriteLine(i); } finally { System.Console.WriteLine(\"end\"); } }\n"
					+ "        public void Again() { int i = 0; try { do System.Console.WriteLine(i); while (i < 10); } finally { System.Console.WriteLine(\"end\"); } }\n"
					+ "        public string Seen(int n) { string s = null; while (true) { try { if (n > 3) break; n++; } finally { s = \"seen\"; } } return s.Trim(); }",
					"+AIOR", "+MAIOR", "+IL", "+MANR"));
		}

		/// <summary>A break or continue runs the finally of each try it leaves, from a catch too, and no other; it still reaches the loop's exit or next step, and only it does.</summary>
		[Fact]
		public void BranchRunsTheFinallyOfEachTryItLeaves()
		{
			Assert.Equal(new[] { "MANR@T.cs:5", "ANR@T.cs:7" },
				m_velbero.Violations("public string Once(int n) { string s = null; while (true) { try { if (n > 3) break; n++; s = \"x\"; } finally { System.Console.WriteLine(); } } return s.Trim(); }\n"
					+ "        public string Both(int n) { string s = null; while (true) { try { try { if (n > 3) break; n++; } finally { System.Console.WriteLine(); } } finally { s = \"o\"; } } return s.Trim(); }\n"
					+ "        public string Outer(int n) { string s = null; try { while (true) { try { if (n > 3) break; n++; } finally { System.Console.WriteLine(); } } return s.Trim(); } finally { s = \"z\"; } }\n"
					+ "        public string Caught(int n) { string s = null; while (true) { try { if (n > 3) throw new System.Exception(); n++; } catch (System.Exception) { break; } finally { s = \"c\"; } } return s.Trim(); }\n"
					+ "        public string Next(int n) { string s = null; do { try { if (n > 3) { n += 2; continue; } n++; } finally { s = \"seen\"; } } while (n < 10); return s.Trim(); }\n"
					+ "        public string Set(int n) { string s = null; while (true) { try { if (n > 3) { s = \"x\"; break; } n++; } finally { n--; } } return s.Trim(); }",
					"+MANR", "+ANR"));
		}

		/// <summary>Only a call's exception to a finally is no way out of a loop; a break through a finally, a call's exception to a catch and a throw are.</summary>
		[Fact]
		public void OnlyACallsExceptionToAFinallyStaysInTheLoop()
		{
			Assert.Equal(new[] { "IL@T.cs:7" },
				m_velbero.Violations("public void Leaves(int n) { while (true) { try { if (n > 3) break; } finally { System.Console.WriteLine(); } } }\n"
					+ "        public void Catch() { try { while (true) System.Console.WriteLine(1); } catch (System.Exception) { } finally { System.Console.WriteLine(2); } }\n"
					+ "        public void Made() { try { while (true) { var b = new System.Text.StringBuilder(); } } finally { System.Console.WriteLine(2); } }\n"
					+ "        public void Thrown() { try { while (true) { throw new System.Exception(); } } finally { System.Console.WriteLine(); } }",
					"+IL"));
		}

		/// <summary>A switch whose last label has no statements leaves the switch there, so the case before it stays reachable and the value set before the switch stays in use.</summary>
		[Fact]
		public void EmptyLastSwitchSectionGoesOnAfterTheSwitch()
		{
			Assert.Equal(new[] { "EVNU@T.cs:6" },
				m_velbero.Violations("public int Empty(int n) { int k = 3; switch (n) { case 1: k = 2; break; default: } return k; }\n"
					+ "        public int Full(int n) { int k = 3; switch (n) { case 1: k = 2; break; default: k = 4; break; } return k; }",
					"+SU", "+EVNU"));
		}
	}
}
