/*
 * Audits members of class T to check that a local given to an out or ref argument counts as
 * written, whether the callee is a plain, generic or library method or a delegate. It also reads
 * back the XML report file to check that a violation suppressed by a comment is left out of it.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit makes of a local passed as out or ref, and what the report file
	/// holds of a violation that a $SUP-ID$ comment suppresses.
	/// </summary>
	public class OutRefSuppressTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void LocalPassedAsOutOrRefIsWrittenAndNoConstant()
		{
			Assert.Equal(new[] { "CVSBF@T.cs:6" },
				m_velbero.Violations("public static int Parse(string s) { int value = 0; int.TryParse(s, out value); int x = 1, y = 2; Swap(ref x, ref y); return value + x + y; }\n"
					+ "        public static int Fixed() { int n = 3; return n; }\n"
					+ "        public static void Swap(ref int a, ref int b) { int t = a; a = b; b = t; }", "+CVSBF"));
		}

		[Fact]
		public void LocalPassedAsOutOrRefToGenericMethodOrDelegateIsWritten()
		{
			Assert.Equal(new[] { "CVSBF@T.cs:11" },
				m_velbero.Violations("public delegate void Getter(out int v);\n"
					+ "        public static class H { public static void Swap<U>(ref U a, ref U b) { U t = a; a = b; b = t; } public static void G<U>(out U v) { v = default(U); } }\n"
					+ "        public static int Generic() { int p = 1, q = 2; H.Swap(ref p, ref q); int r = 0; H.G(out r); int s = 0; H.G<int>(out s); return p + q + r + s; }\n"
					+ "        public static int Library(System.Collections.Generic.Dictionary<string, int> d, System.Collections.Generic.IDictionary<string, int> e) { int f = 0; d.TryGetValue(\"k\", out f); int g = 0; e.TryGetValue(\"k\", out g); return f + g; }\n"
					+ "        public static int Call(Getter g) { int r = 0; g(out r); return r; }\n"
					+ "        public static int Invoke(Getter g) { int r = 0; g.Invoke(out r); return r; }\n"
					+ "        public static int Fixed() { int n = 3; return n; }", "+CVSBF"));
		}

		[Fact]
		public void ReportLeavesOutSuppressedViolation()
		{
			string file = Path.Combine(m_velbero.Dir, "report.xml");
			m_velbero.Run("namespace Demo\n{\n    public class T\n    {\n"
				+ "        public int F() { int x = 0; return 10 / x; // $SUP-DBZ$\n        }\n"
				+ "        public int G() { int y = 0; return 20 / y; }\n    }\n}\n",
				"+DBZ", "--report", "--f", file);
			// The report is read back from the path given after --f.
			XElement project = XElement.Load(file);
			Assert.Equal("1", (string) project.Attribute("violations"));
			Assert.Equal(new[] { "7" }, project.Elements("descripror").Elements("violation").Select(v => v.Attribute("line").Value));
		}
	}
}
