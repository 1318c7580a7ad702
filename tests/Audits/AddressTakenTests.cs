/*
 * Checks that the audit, run through a VelberoFolder on C# method bodies, treats a variable whose
 * address is taken as written through that pointer. Each test compares the exact list of findings,
 * each code tagged with its place in T.cs.
 */
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The command-line audit of a variable whose address is taken (&amp;x), which may be written
	/// through the pointer as a ref argument may be written by the call.
	/// </summary>
	public class AddressTakenTests : System.IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own folder, released in
		/// Dispose.
		/// </summary>
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void AVariableWhoseAddressIsTakenMayHoldAnyValue()
		{
			// Assert.Equal compares the arrays element by element, so an extra, missing or
			// reordered finding fails.
			Assert.Equal(new[] { "DBZ@T.cs:9", "DBZ@T.cs:10", "ANR@T.cs:11" },
				m_velbero.Violations("public unsafe int A() { int z = 0; int* q = &z; *q = 5; return 10 / z; }\n"
					+ "        static unsafe void Put(int* p, int v) { *p = v; }\n"
					+ "        public unsafe int B() { int v = 0; Put(&v, 7); return 10 / v; }\n"
					+ "        public unsafe int C() { int x = 1; int* q = &x; *q = 2; int d = 10 / (x - 1); return d; }\n"
					+ "        public unsafe int Before() { int z = 0; int d = 10 / z; int* q = &z; return d + *q; }\n"
					+ "        public int Div(int a) { int zero = 0; return a / zero; }\n"
					+ "        public static unsafe int R() { int* p = null; return *p; }", "+DBZ", "+EVAZ", "+ANR"));
		}

		[Fact]
		public void TheOperandOfAnAddressIsWritten()
		{
			// A writes z only through q, and F writes a only by passing its address to Put, so
			// both reads follow a write.
			Assert.Equal(new[] { "CVSBF@T.cs:6", "AFP@T.cs:8" },
				m_velbero.Violations("public unsafe int A() { int z = 0; int* q = &z; *q = 5; return z; }\n"
					+ "        public int K() { int c = 3; return c; }\n"
					+ "        static unsafe void Put(int* p) { *p = 1; }\n"
					+ "        public static unsafe int F(int a) { Put(&a); return a; }", "+CVSBF", "+AFP"));
		}
	}
}
