/*
 * Runs the audit on small, correct C# sources, each with a few rules enabled, and checks that only
 * the expected one or two lines are printed. Messages reduces the output to "ID line: message";
 * each source starts with namespace and brace, so the expected line numbers count from that first
 * line. The class-list test also checks that the file passed through --p is no longer held open
 * after the run.
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit prints for plain, correct C#: switches and loops left by break and
	/// continue, constants, static classes, a finally reached when the try throws, ??,
	/// Substring's length, operators, an Equals override, out and ref parameters, overloads declared
	/// apart, a static property of its class's type, calls in a finally, a class list read from a file,
	/// extension methods.
	/// </summary>
	public class PlainCodeTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary> "ID line: message" of each violation printed for the source. </summary>
		string[] Messages(string source, params string[] ids)
		{
			string text = m_velbero.Run(source, ids.Select(id => "+" + id).ToArray());
			string file = Path.Combine(m_velbero.Dir, "T.cs") + ":";
			// Keeps lines holding " [severity " and joins the ID before the first space with the
			// text after the T.cs path and colon.
			return text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + " " + l.Substring(l.IndexOf(file) + file.Length)).ToArray();
		}

		[Fact]
		public void BreakAndContinueLeaveTheirSwitchOrLoop()
		{
			Assert.Equal(new[] { "SBC 8: Break or continue used badly" },
				Messages("namespace Demo\n{\n    public class T\n    {\n"
					+ "        public string Name(int n) { string s; switch (n) { case 0: s = \"none\"; break; default: s = \"many\"; break; } return s; }\n"
					+ "        public int Loop(int n) { int s = 0; while (true) { s = s + n; if (s > 9) { break; } } return s; }\n"
					+ "        public int Skip(int[] a) { int s = 0; for (int i = 0; i < a.Length; i++) { switch (a[i]) { case 0: continue; default: s = s + a[i]; break; } } return s; }\n"
					+ "        public int Bad(int[] a) { int s = 0; foreach (int v in a) { switch (v) { case 0: if (s > 0) { continue; } s = s + 1; break; } } return s; }\n"
					+ "    }\n}\n",
					"EVNU", "SU", "IL", "SBC"));
		}

		[Fact]
		public void ConstIsFinalAndStaticClassHasNoConstructor()
		{
			Assert.Equal(new[] { "PPA 5: Field not private, protected or final: Open", "CVSBF 6: Constant variable should be final",
					"UCD 8: Unnecessary constructor declaration: class Util", "USP 8: Utility class with public constructor or mutable state: class Util" },
				Messages("namespace Demo\n{\n    public class T\n    {\n"
					+ "        public const int Max = 9; public int Open;\n"
					+ "        public int Twice() { const int two = 2; int three = 3; return Open * two * three; }\n    }\n"
					+ "    public class Util { public static int Twice(int n) { return n * 2; } public Util() { } }\n"
					+ "    public static class Helper { public static int Twice(int n) { return n * 2; } }\n}\n",
					"PPA", "CVSBF", "UCD", "USP"));
		}

		[Fact]
		public void FinallyIsReachedFromConstructorOrCallThatThrows()
		{
			Assert.Equal(new[] { "CSR 9: Comparison always gives the same result" },
				Messages("namespace Demo\n{\n    public class R { public R(string p) { } public void Close() { } public string Read() { return null; } }\n    public class T\n    {\n"
					+ "        public void A(string p) { R r = null; try { r = new R(p); } finally { if (r != null) { r.Close(); } } }\n"
					+ "        public void B(string p) { R r = null; try { r = new R(p); } catch (System.IO.IOException) { p = null; } finally { if (r != null) { r.Close(); } } }\n"
					+ "        public string C(R q) { string s = null; R r = null; try { s = q.Read(); r = q; } finally { if (r != null) { r.Close(); } } return s; }\n"
					+ "        public void D(string p) { R r = new R(p); try { r.Close(); } finally { if (r != null) { r.Close(); } } }\n"
					+ "    }\n}\n",
					"CSR"));
		}

		[Fact]
		public void ParenthesizedCoalesceDoesNotStopTheAudit()
		{
			Assert.Equal(new[] { "DBZ 6: Division by zero" },
				Messages("namespace Demo\n{\n    public class T\n    {\n"
					+ "        public string Greet(string name) { return \"Hello, \" + (name ?? \"stranger\"); }\n"
					+ "        public int Share(int n) { int none = 0; return n / none; }\n    }\n}\n",
					"DBZ"));
		}

		[Fact]
		public void SubstringTakesStartAndLength()
		{
			// end starts at start and only grows, so end - start is a length of zero or more, and
			// AVI prints nothing.
			Assert.Empty(Messages("namespace Demo\n{\n    public class T\n    {\n"
					+ "        public string Word(string s, int start) { int end = start; while (end < s.Length && s[end] != ' ') { end++; } return s.Substring(start, end - start); }\n"
					+ "    }\n}\n",
					"AVI"));
		}

		[Fact]
		public void OperatorIsNotNamedAsAMethod()
		{
			Assert.Equal(new[] { "NC 6: Naming conventions" },
				Messages("namespace Demo\n{\n    public class Money\n    {\n        public int Cents;\n"
					+ "        public int add(int n) { return n + Cents; }\n"
					+ "        public static Money operator +(Money a, Money b) { Money m = new Money(); m.Cents = a.Cents + b.Cents; return m; }\n"
					+ "        public static implicit operator int(Money m) { return m.Cents; }\n    }\n}\n",
					"NC"));
		}

		[Fact]
		public void EqualsOverrideHidesNoStaticEquals()
		{
			Assert.Equal(new[] { "OWS 6: Overloaded methods hide inherited ones: Area(int)" },
				Messages("namespace Demo\n{\n    public class Shape { public virtual int Area() { return 0; } public virtual int Area(int s) { return s; } }\n"
					+ "    public class Square : Shape\n    {\n"
					+ "        public override int Area() { return 4; }\n"
					+ "        public override bool Equals(object obj) { return obj is Square; }\n"
					+ "        public override int GetHashCode() { return 4; }\n    }\n}\n",
					"OWS"));
		}

		[Fact]
		public void ValueGivenToOutOrRefParameterIsUsed()
		{
			Assert.Equal(new[] { "EVNU 7: Expression value not used", "EVNU 7: Expression value not used" },
				Messages("namespace Demo\n{\n    public class T\n    {\n"
					+ "        public static bool TryHalf(int v, out int half) { if (v % 2 != 0) { half = 0; return false; } half = v / 2; return true; }\n"
					+ "        public static void Swap(ref int a, ref int b) { int t = a; a = b; b = t; }\n"
					+ "        public static int Half(int v) { int half = v; half = v / 2; return v; }\n"
					+ "    }\n}\n",
					"EVNU"));
		}

		[Fact]
		public void CoalesceReadsBothSidesAndIsNoConditionalOperator()
		{
			Assert.Equal(new[] { "OSNBU 8: Conditional operator used" },
				Messages("namespace Demo\n{\n    public class T\n    {\n        private readonly string name;\n"
					+ "        public T(string name) { this.name = name ?? \"none\"; }\n"
					+ "        public static string Pick(string a, string b) { string c = a ?? b; return c ?? \"x\"; }\n"
					+ "        public static int Abs(int v) { return (v < 0) ? -v : v; }\n"
					+ "        public string Name() { return name; }\n    }\n}\n",
					"ULVFP", "EVNU", "OSNBU"));
		}

		[Fact]
		public void OverloadsApartAreReportedForEachName()
		{
			Assert.Equal(new[] { "PMSNT 7: Overloads not declared together: A", "PMSNT 8: Overloads not declared together: B" },
				Messages("namespace Demo\n{\n    public class T\n    {\n"
					+ "        public int A(int x) { return x; }\n"
					+ "        public int B(int x) { return x; }\n"
					+ "        public int A(string s) { return s.Length; }\n"
					+ "        public int B(string s) { return s.Length; }\n"
					+ "    }\n}\n",
					"PMSNT"));
		}

		[Fact]
		public void StaticPropertyOfItsOwnTypeIsNoUtilityMember()
		{
			Assert.Equal(new[] { "USP 7: Utility class with public constructor or mutable state: class Units" },
				Messages("namespace Demo\n{\n    public class Unit\n    {\n"
					+ "        public static Unit Value { get { return new Unit(); } }\n    }\n"
					+ "    public class Units\n    {\n"
					+ "        public static Unit Make() { return new Unit(); }\n    }\n}\n",
					"USP"));
		}

		[Fact]
		public void EveryMethodCalledInFinallyAndAfterAThrowIsReported()
		{
			Assert.Equal(new[] { "ONF 13: Method called in finally and elsewhere", "ONF 22: Method called in finally and elsewhere" },
				Messages("namespace Demo\n{\n    public class R\n    {\n"
					+ "        public void Close() { }\n"
					+ "        public void Flush() { }\n"
					+ "        public void Read(int n) { if (n < 0) { throw new System.ArgumentException(\"n\"); } }\n    }\n"
					+ "    public class T\n    {\n"
					+ "        public void A(R r, int n)\n        {\n"
					+ "            try { r.Read(n); } finally { r.Close(); }\n        }\n"
					+ "        public void B(R r, int n)\n        {\n"
					+ "            r.Read(n);\n            r.Close();\n        }\n"
					+ "        public void C(R r, int n)\n        {\n"
					+ "            try { r.Read(n); } finally { r.Flush(); }\n        }\n"
					+ "        public void D(R r, int n)\n        {\n"
					+ "            r.Read(n);\n            r.Flush();\n        }\n"
					+ "    }\n}\n",
					"ONF"));
		}

		[Fact]
		public void ClassListFileIsClosedAfterTheRun()
		{
			string list = Path.Combine(m_velbero.Dir, "classes.txt");
			// The list names Demo.Counter and is passed through --p classlistpath;
			// uselockgraph=false goes in a second --p.
			File.WriteAllText(list, "Demo.Counter\n");
			string text = m_velbero.Run("namespace Demo\n{\n    public class Counter\n    {\n"
					+ "        public int Count;\n        public void Add() { Count++; }\n    }\n"
					+ "    public class User\n    {\n"
					+ "        private readonly Counter counter = new Counter();\n        public void Go() { counter.Add(); }\n    }\n}\n",
					"+NSAC", "--p", "classlistpath=" + list, "--p", "uselockgraph=false");
			Assert.Contains("T.cs:11: Call to a non-thread-safe class without synchronization", text);
			// Opening with FileShare.None throws an IOException while a conflicting handle to the
			// list is still open, so the empty using block is the whole check.
			using (new FileStream(list, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
			}
		}

		[Fact]
		public void ExtensionMethodIsCalledOnItsThisArgument()
		{
			// values.Count with a lambda and n.Twice() are extension calls; ASMO prints nothing
			// for them.
			Assert.Empty(Messages("using System.Collections.Generic;\nusing System.Linq;\nnamespace Demo\n{\n"
					+ "    public static class Ext { public static int Twice(this int v) { return v + v; } }\n    public class T\n    {\n"
					+ "        public int A(List<int> values, int n) { return values.Count(v => v > 0) + n.Twice(); }\n    }\n}\n",
					"ASMO"));
		}
	}
}
