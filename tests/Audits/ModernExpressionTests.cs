using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit prints for code with await, is-patterns, switch expressions, ?. and
	/// tuples: the statements holding them are reached, the variables they read are used, a tuple is
	/// of its value type.
	/// </summary>
	public class ModernExpressionTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void AwaitStatementIsReachedAndReadsItsTask()
		{
			Assert.Equal(new[] { "SU@T.cs:9" },
				m_velbero.Violations("int state;\n"
					+ "        public async System.Threading.Tasks.Task D() { state++; await System.Threading.Tasks.Task.Delay(1); state--; }\n"
					+ "        public async System.Threading.Tasks.Task W(System.Threading.Tasks.Task t) { await t; state = 0; }\n"
					+ "        public async System.Threading.Tasks.Task<int> R(int k) { int y = 10 / await System.Threading.Tasks.Task.FromResult(k); return y; }\n"
					+ "        public void E() { state++; return; state--; }",
					"+SU", "+ULVFP", "+EVNU", "+EVC", "+DBZ"));
		}

		[Fact]
		public void PatternSwitchExpressionAndConditionalAccessReadTheirVariables()
		{
			Assert.Equal(new[] { "ULVFP@T.cs:11" },
				m_velbero.Violations("int state;\n"
					+ "        public int Is(object o) { if (o is string s) { return s.Length; } return 0; }\n"
					+ "        public int Sw(int k) { return k switch { 1 => 10, _ => state }; }\n"
					+ "        public int? Cond(string t) { return t?.Length; }\n"
					+ "        public void Call(T w, int i) { w?.Set(i); state = 0; }\n"
					+ "        public int? Null() { string t = null; return t?.Length; }\n"
					+ "        public void Set(int unused) { state = 1; }",
					"+ULVFP", "+SU", "+ANR"));
		}

		[Fact]
		public void TupleIsItsValueTupleNotAnArray()
		{
			Assert.Equal(new[] { "ITCOC@T.cs:7" },
				m_velbero.Violations("public System.IComparable Pair((int, int) val) { return (System.IComparable)val; }\n"
					+ "        public System.IComparable Triple((int, string, int) val) { return (System.IComparable)val; }\n"
					+ "        public System.IComparable Array(int[] val) { return (System.IComparable)val; }",
					"+ITCOC"));
		}
	}
}
