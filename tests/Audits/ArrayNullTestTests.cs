using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The command-line audit goes on past a null written before an initializer array in a test, and keeps each
	/// dimension's length of a rectangular array whose Length is tested.
	/// </summary>
	public class ArrayNullTestTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary>An initializer array tested against null on the left, or met with null, keeps its length: an index at it is AIOR, one within it no finding.</summary>
		[Fact]
		public void NullOnTheLeftKeepsTheLength()
		{
			Assert.Equal(new[] { "AIOR@T.cs:5", "AIOR@T.cs:6", "AIOR@T.cs:8" },
				m_velbero.Violations("public int NotNull() { int[] a = { 1, 2, 3 }; if (null != a) return a[3]; return 0; }\n"
					+ "        public int IsNull() { int[] a = { 1, 2, 3 }; if (null == a) return 0; return a[3]; }\n"
					+ "        public int Within() { int[] a = { 1, 2, 3 }; if (null != a) return a[2]; return 0; }\n"
					+ "        public int Met(bool f) { int[] a = f ? null : new[] { 1, 2 }; int[] b = new int[2]; return b[2]; }",
					"+AIOR"));
		}

		/// <summary>A rectangular array whose Length bounds a loop or an if keeps each dimension's length: an index past its own dimension is AIOR, a loop to the Length over a shorter array MAIOR, a flat walk split into rows and columns no finding.</summary>
		[Fact]
		public void TestedLengthKeepsEachDimension()
		{
			Assert.Equal(new[] { "AIOR@T.cs:5", "AIOR@T.cs:6", "MAIOR@T.cs:7" },
				m_velbero.Violations("public int After() { int[,] m = new int[2, 4]; int s = 0; for (int i = 0; i < m.Length; i++) s += i; return s + m[2, 0]; }\n"
					+ "        public int If() { int[,] m = new int[2, 4]; if (m.Length > 3) return m[2, 0]; return 0; }\n"
					+ "        public int Bound() { int[,] m = new int[2, 4]; int[] v = new int[4]; int s = 0; for (int i = 0; i < m.Length; i++) s += v[i]; return s; }\n"
					+ "        public int Flat() { int[,] m = new int[2, 4]; int s = 0; for (int i = 0; i < m.Length; i++) s += m[i / 4, i % 4]; return s; }",
					"+AIOR", "+MAIOR"));
		}
	}
}
