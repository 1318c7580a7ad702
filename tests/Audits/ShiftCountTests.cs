using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit's dataflow makes of a shift by a count of the type's width or more,
	/// and of a counted loop whose bound the widening jumps to.
	/// </summary>
	public class ShiftCountTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void ShiftByThirtyTwoOrMoreShiftsByTheCountModuloThirtyTwo()
		{
			Assert.Equal(new[] { "SCOR@T.cs:6", "SCOR@T.cs:7", "SCOR@T.cs:8" },
				m_velbero.Violations("private int state;\n"
					+ "        public int Shift(int v) { int r = v << 40; return r + state; }\n"
					+ "        public int One() { int v = 1; int r = v << 40; return r + state; }\n"
					+ "        public int Max() { int v = 0x7FFFFFFF; int r = v >> 40; return r + state; }",
					"+EVAZ", "+ONE", "+SCOR"));
		}

		[Fact]
		public void LoopToABoundBetweenWideningStepsEnds()
		{
			// The low bits a loop keeps zero stay known through the widening: x & 0x0F is zero after it.
			Assert.Equal(new[] { "DBZ@T.cs:5", "DBZ@T.cs:6" },
				m_velbero.Violations("public int Sum(int step) { int s = 0; for (int i = 0; i < 126; i++) { s += step; } int z = 0; return s / z; }\n"
					+ "        public int Low(int p) { int x = p & 0xF0; for (int i = 0; i < 10; i++) x = x + 16; return 10 / (x & 0x0F); }",
					"+IL", "+EVC", "+DBZ"));
		}

		[Fact]
		public void RightShiftByFortyInABranchNarrowsALongByFortyAndAnIntByEight()
		{
			// (x >> 40) == 1 holds for a long in [2^40, 2^41 - 1] and for an int in [256, 511].
			Assert.Equal(new string[0],
				m_velbero.Violations("public int Long(long x) { if ((x >> 40) == 1) { if (x > 0x10000000400L) return 1; } return 0; }\n"
					+ "        public int Int(int x) { if ((x >> 40) == 1) { if (x > 0x150) return 1; } return 0; }",
					"+EVAZ", "+EVC"));
		}

		[Fact]
		public void LeftShiftInABranchLeavesTheBitsShiftedOutUnknown()
		{
			// (x << 8) < 0 tells bit 23 of x and nothing of bits 24 to 31.
			Assert.Equal(new string[0],
				m_velbero.Violations("public int Top(int x) { if ((x << 8) < 0) { if ((x & 0x7F000000) == 0x7F000000) return 1; } return 0; }",
					"+EVAZ", "+EVC"));
		}
	}
}
