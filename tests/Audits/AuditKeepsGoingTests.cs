using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The command-line audit of a call that leaves out an optional parameter, made on a variable the
	/// expression reads again, and of the pointers of an unsafe method.
	/// </summary>
	public class AuditKeepsGoingTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary>
		/// Shared by both calls in DivisionByZeroBesideThemIsFound. Both calls Get with b left out,
		/// the unsafe pair dereferences its pointer, and Div divides by a local set to zero, which
		/// the test expects on T.cs:9.
		/// </summary>
		const string Members = "public int Get(int a, int b = 0) { return a + b; }\n"
			+ "        public int Both(T p) { return p.Get(1) + p.Get(2); }\n"
			+ "        static unsafe void Set(int* p) { *p = 0; }\n"
			+ "        static unsafe bool IsZero(int* p) { return *p == 0; }\n"
			+ "        public int Div(int a) { int zero = 0; return a / zero; }";

		[Fact]
		public void DivisionByZeroBesideThemIsFound()
		{
			// With no rule arguments, the result must still hold the division finding; the second
			// call turns on OHSSE and DBZ and expects that division to be the only finding.
			Assert.Contains("DBZ@T.cs:9", m_velbero.Violations(Members));
			Assert.Equal(new[] { "DBZ@T.cs:9" }, m_velbero.Violations(Members, "+OHSSE", "+DBZ"));
		}

		[Fact]
		public void WhatAPointerOrAnAddressNamesIsUsed()
		{
			// Set writes through p and Read dereferences an address it took, so the only expected
			// findings are Unused's two untouched parameters, both on its line.
			Assert.Equal(new[] { "ULVFP@T.cs:7", "ULVFP@T.cs:7" },
				m_velbero.Violations("static unsafe void Set(int* p) { *p = 0; }\n"
					+ "        static unsafe int Read() { int x = 1; int* q = &x; return *q; }\n"
					+ "        static unsafe void Unused(int* p, int w) { }", "+ULVFP"));
		}

		[Fact]
		public void ARefArgumentBeforeAParameterLeftOutIsWritten()
		{
			// Only F is expected, because its parameter v is written through the ref argument;
			// Inc's own write to its ref parameter draws nothing, although by is left out.
			Assert.Equal(new[] { "AFP@T.cs:6" },
				m_velbero.Violations("static int Inc(ref int v, int by = 1) { v += by; return v; }\n"
					+ "        public int F(int v) { return Inc(ref v); }", "+AFP"));
		}
	}
}
