using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The command-line audit holds each index of a rectangular array to the length of its own dimension.
	/// </summary>
	public class ArrayDimensionTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary>An index at or past its own dimension is AIOR and a loop past it MAIOR, whichever dimension is longer; one within it is no finding.</summary>
		[Fact]
		public void EachIndexAgainstItsOwnDimension()
		{
			Assert.Equal(new[] { "AIOR@T.cs:5", "AIOR@T.cs:6", "MAIOR@T.cs:8", "AIOR@T.cs:10" },
				m_velbero.Violations("public int Row() { int[,] cells = new int[2, 4]; return cells[2, 0]; }\n"
					+ "        public int Column() { int[,] cells = new int[2, 4]; return cells[1, 4]; }\n"
					+ "        public int Last() { int[,] cells = new int[2, 4]; return cells[1, 3]; }\n"
					+ "        public int Rows() { int sum = 0; int[,] cells = new int[2, 4]; for (int r = 0; r <= 2; r++) sum += cells[r, 0]; return sum; }\n"
					+ "        public int All() { int sum = 0; int[,] cells = new int[2, 4]; for (int r = 0; r < 2; r++) for (int c = 0; c < 4; c++) sum += cells[r, c]; return sum; }\n"
					+ "        public int Tall() { int[,] cells = new int[4, 2]; return cells[1, 2]; }\n"
					+ "        public int Corner() { int[,] cells = new int[4, 2]; return cells[3, 1]; }",
					"+AIOR", "+MAIOR"));
		}

		/// <summary>Arrays of two shapes met in one variable keep no one shape: each index is held to the longest size.</summary>
		[Fact]
		public void TwoShapesKeepTheLongestSize()
		{
			Assert.Equal(new[] { "AIOR@T.cs:7" },
				m_velbero.Violations("public int Down(bool f) { int[,] c = f ? new int[2, 4] : new int[4, 2]; return c[3, 0]; }\n"
					+ "        public int Across(bool f) { int[,] c = f ? new int[2, 4] : new int[4, 2]; return c[0, 3]; }\n"
					+ "        public int Past(bool f) { int[,] c = f ? new int[2, 4] : new int[4, 2]; return c[4, 0]; }",
					"+AIOR"));
		}

		/// <summary>A rectangular array's Length is the product of its sizes: a flat copy's last index is no finding, one past it is.</summary>
		[Fact]
		public void LengthIsTheProductOfTheSizes()
		{
			Assert.Equal(new[] { "AIOR@T.cs:6" },
				m_velbero.Violations("public int Flat() { int[,] cells = new int[3, 5]; int[] flat = new int[cells.Length]; return flat[14]; }\n"
					+ "        public int Past() { int[,] cells = new int[3, 5]; int[] flat = new int[cells.Length]; return flat[15]; }",
					"+AIOR"));
		}
	}
}
