using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The command-line audit knows the length of an array built from an initializer, and keeps an array's length
	/// past a null test and a cast.
	/// </summary>
	public class ArrayLengthKeptTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary>An initializer's count of elements, of each dimension's for a rectangular one, is its array's length: an index at it is AIOR, a loop to it MAIOR, one within it no finding.</summary>
		[Fact]
		public void InitializerGivesTheLength()
		{
			Assert.Equal(new[] { "AIOR@T.cs:5", "AIOR@T.cs:6", "AIOR@T.cs:7", "AIOR@T.cs:8", "MAIOR@T.cs:10" },
				m_velbero.Violations("public int Declared() { int[] a = { 1, 2, 3 }; return a[3]; }\n"
					+ "        public int Created() { int[] a = new int[] { 1, 2, 3 }; return a[3]; }\n"
					+ "        public int Rows() { int[,] m = new int[,] { { 1, 2, 3 }, { 4, 5, 6 } }; return m[2, 0]; }\n"
					+ "        public int Read(int x) { int[] a = { x, x + 1 }; return a[2]; }\n"
					+ "        public int Within() { int[] a = { 1, 2, 3 }; int[,] m = { { 1, 2, 3 }, { 4, 5, 6 } }; return a[2] + m[1, 2]; }\n"
					+ "        public int Past() { int s = 0; int[] a = { 1, 2, 3 }; for (int i = 0; i <= 3; i++) s += a[i]; return s; }",
					"+AIOR", "+MAIOR"));
		}

		/// <summary>An array tested not to be null, or cast, keeps its length and each dimension's.</summary>
		[Fact]
		public void NullTestAndCastKeepTheLength()
		{
			Assert.Equal(new[] { "AIOR@T.cs:5", "AIOR@T.cs:6", "AIOR@T.cs:8" },
				m_velbero.Violations("public int NotNull() { int[] a = new int[4]; if (a != null) return a[4]; return 0; }\n"
					+ "        public int Rows() { int[,] c = new int[2, 4]; if (c == null) return 0; return c[2, 0]; }\n"
					+ "        public int Within() { int[] a = new int[4]; if (a != null) return a[3]; return 0; }\n"
					+ "        public int Cast() { int[,] c = new int[2, 4]; int[,] d = (int[,])c; return d[2, 0]; }",
					"+AIOR"));
		}

		/// <summary>Initializer arrays met in one variable are not null and keep the longest length.</summary>
		[Fact]
		public void InitializerArraysMet()
		{
			Assert.Equal(new[] { "AIOR@T.cs:6" },
				m_velbero.Violations("public int First(bool f) { int[] a = f ? new[] { 1 } : new[] { 1, 2, 3 }; return a[0]; }\n"
					+ "        public int Past(bool f) { int[] a = f ? new[] { 1 } : new[] { 1, 2, 3 }; return a[3]; }",
					"+AIOR", "+ANR"));
		}
	}
}
