using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The command-line audit of a fixed statement, whose pointer is declared as a local with its
	/// initializer, and of a pointer's member (p-&gt;x), which reads through the pointer as (*p).x does.
	/// </summary>
	public class PointerMemberTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void AFixedInitializerAndAPointersMemberReadTheirVariables()
		{
			Assert.Equal(new[] { "ULVFP@T.cs:9" },
				m_velbero.Violations("public struct Pt { public int X; }\n"
					+ "        public unsafe int FixedArr(int[] arr) { fixed (int* p = &arr[0]) { return *p; } }\n"
					+ "        public unsafe int FixedArr2(int[] arr2) { fixed (int* p2 = arr2) { return *p2; } }\n"
					+ "        public unsafe int ArrowX(Pt* pp) { pp->X = 0; return 5 / pp->X; }\n"
					+ "        public unsafe int Unused(int[] a) { fixed (int* q = a) { return 1; } }", "+ULVFP"));
		}

		[Fact]
		public void AFixedPointerHoldsItsInitializerAndAPointersMemberIsReadThroughIt()
		{
			Assert.Equal(new[] { "CSR@T.cs:5", "ANR@T.cs:7" },
				m_velbero.Violations("public unsafe int F(int[] a) { fixed (int* q = &a[0]) { if (q == null) { return 0; } return *q; } }\n"
					+ "        public struct Pt { public int X; }\n"
					+ "        public static unsafe int R() { Pt* pp = null; return pp->X; }", "+CSR", "+ANR"));
		}
	}
}
