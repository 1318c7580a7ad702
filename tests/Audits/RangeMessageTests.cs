/*
 * Runs the command-line audit on small C# sources and checks how it handles value ranges. It
 * checks the range printed in shift-count and array-length findings, a long division that
 * overflows, and wrapping byte arithmetic, decrement and signed shifts. It also checks how known
 * bits combine with range bounds. Each test turns on only the rules it checks with "+ID" options
 * and compares either the filtered printed lines or the list from Violations.
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The range the command-line audit prints in a shift count or array length finding.
	/// </summary>
	public class RangeMessageTests : System.IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own folder, which
		/// Dispose removes.
		/// </summary>
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void ShiftCountAndArrayLengthFindingsPrintTheirRangeAsLowToHigh()
		{
			string text = m_velbero.Run("namespace Demo\n{\n    public class T\n    {\n        int state;\n"
				+ "        public int Shift(int v) { int r = v << 40; return r + state; }\n"
				+ "        public int Maybe(int v, bool b) { int n = b ? 3 : 40; return (v << n) + state; }\n"
				+ "        public int[] Make(bool b) { int n = b ? 0x40000000 : 0x50000000; return new int[n]; }\n"
				+ "    }\n}\n", "+SCOR", "+MSCOR", "+ALTL");
			string file = Path.Combine(m_velbero.Dir, "T.cs") + ":";
			// A finding line contains " [severity ". It is cut to its first word, the ID, plus
			// whatever follows "path:". The trailing '\r' of a CRLF line is trimmed.
			Assert.Equal(new[] { "SCOR 6: Shift count out of range: type int, 32, range [40:40]",
					"MSCOR 7: Shift count may be out of range: type int, 32, range [3:40]",
					"ALTL 8: Array length too large: range [1073741824:1342177280]" },
				text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + " "
					+ l.Substring(l.IndexOf(file) + file.Length).TrimEnd('\r')).ToArray());
		}

		[Fact]
		public void LongMinimumDividedOrTakenModuloByMinusOneFoldsWithoutStoppingTheAnalysis()
		{
			// 1L << 63 is long.MinValue, and MinValue / -1 wraps back to MinValue, so y - x is 0.
			// MinValue % -1 is 0, so both divisions are by zero and the analysis must reach them.
			Assert.Equal(new[] { "DBZ@T.cs:5", "DBZ@T.cs:6" },
				m_velbero.Violations("public long Div() { long x = 1L << 63; long y = x / -1; return 10 / (y - x); }\n"
					+ "        public long Mod() { long x = 1L << 63; long y = x % -1; return 10 / y; }", "+DBZ"));
		}

		[Fact]
		public void ByteSumDifferenceAndProductPastTheTypeLimitsMayTakeAnyByteValue()
		{
			// b is in [0, 63], so b + 250 spans [250, 313] and b - 100 spans [-100, -37]. Both
			// wrap, so neither comparison is constant and no CSR is expected.
			Assert.Empty(m_velbero.Violations("public bool Add(int p) { byte b = (byte)(p & 0x3F); b += 250; return b > 249; }\n"
				+ "        public bool Sub(int p) { byte b = (byte)(p & 0x3F); b -= 100; return b < 200; }\n"
				+ "        public bool Mul(int p) { byte b = (byte)((p & 3) + 26); b *= 10; return b > 200; }", "+CSR"));
		}

		[Fact]
		public void DecrementOfARangeFromTheMinimumMayWrapToTheMaximum()
		{
			// x may be int.MinValue here, and x-- then wraps to 2147483647, so the comparison can
			// hold.
			Assert.Empty(m_velbero.Violations("public bool Dec(int x) { if (x <= 5) { x--; return x == 2147483647; } return false; }", "+CSR"));
		}

		[Fact]
		public void SignedShiftRightMayCarryTheSignIntoTheTopBits()
		{
			// For negative p, >> 4 fills the top bits with ones, so bit 30 of y may be set.
			Assert.Empty(m_velbero.Violations("public bool Shift(int p) { int y = p >> 4; return (y & 0x40000000) == 0; }", "+CSR", "+EVAZ"));
		}

		[Fact]
		public void KnownBitsHoldTheBoundsOnlyToValuesTheRangeStillHas()
		{
			// In Low, x has bit 2 set and lies in [4, 15], so x + 1 > 9 leaves {12, 13, 14, 15},
			// and 12 must stay possible. In High, x + 1 < 10 leaves x in [0, 7].
			Assert.Empty(m_velbero.Violations("public bool Low(int p) { int x = (p & 0xF) | 4; if (x + 1 > 9) { return x == 12; } return false; }\n"
				+ "        public int High(int p) { int x = p & 0x17; if (x + 1 < 10) { return 10 / x; } return 0; }", "+CSR", "+DBZ"));
		}
	}
}
