using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit prints for C# it holds no declaration for: a switch's pattern
	/// labels, a class without a constructor of its own.
	/// </summary>
	public class SwitchPatternTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary> "ID line: message" of each violation printed for the source. </summary>
		string[] Messages(string source, params string[] options)
		{
			return Messages(m_velbero, source, options);
		}

		static string[] Messages(VelberoFolder velbero, string source, params string[] options)
		{
			string text = velbero.Run("namespace Demo\n{\n" + source + "}\n", options);
			string file = Path.Combine(velbero.Dir, "T.cs") + ":";
			return text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + " " + l.Substring(l.IndexOf(file) + file.Length)).ToArray();
		}

		/// <summary>
		/// A pattern label is a case of a value not known, so its body is reached (no SU), before or
		/// after default; a constant pattern with a when is a case for its constant (n is 1 there).
		/// </summary>
		[Fact]
		public void PatternCaseBodiesAreReachedAndAConstantPatternIsACaseForItsValue()
		{
			Assert.Equal(new[] { "DBZ 15: Division by zero", "EVAZ 15: Expression value is always zero", "SSSIDC 20: Switch without default" },
				Messages("    public class Sq { public double Side; }\n"
					+ "    public class T\n    {\n"
					+ "        public int Kind(object o) { switch (o) { case Sq s: return 1; default: return 0; } }\n"
					+ "        public int Big(object o) { switch (o) { case Sq s when s.Side > 1: return 1; default: return 0; } }\n"
					+ "        public int First(object o) { switch (o) { default: return 0; case Sq s: return 1; } }\n"
					+ "        public int Str(string s) { switch (s) { case \"a\": return 1; case string t when t.Length > 3: return 2; default: return 0; } }\n"
					+ "        public int None(object o) { switch (o) { case null: return 3; default: return 0; } }\n"
					+ "        public int One(int n, bool f)\n        {\n            switch (n)\n            {\n"
					+ "                case 1 when f: return 10 / (n - 1);\n                case 1: return 2;\n                default: return 0;\n            }\n        }\n"
					+ "        public int Sign(int n) { switch (n) { case > 0: return 1; case 0: return 0; } return -1; }\n"
					+ "    }\n",
					"+dataflow", "+statement", "-RC", "-SEB"));
		}

		/// <summary>
		/// A class without a constructor keeps the findings on its later members (PJDC on the
		/// property's accessors) and is audited as one with a public constructor (UCD, USP), also
		/// where it declares a static one only (no RCD), a struct as one whose constructor cannot be
		/// private (no UCD); a library class keeps its members (RINF).
		/// </summary>
		[Fact]
		public void ClassWithoutConstructorIsAuditedAsOneWithAPublicConstructor()
		{
			Assert.Equal(new[] { "PJDC 3: Documentation comment missing or incomplete: @author", "PJDC 3: Documentation comment missing or incomplete: @version",
					"PJDC 6: Documentation comment missing or incomplete", "PJDC 6: Documentation comment missing or incomplete",
					"PJDC 7: Documentation comment missing or incomplete" },
				Messages("    /// <summary>Documented.</summary>\n    public class NoCtor\n    {\n"
					+ "        public int Prop { get; set; }\n        private int count;\n    }\n",
					"+PJDC"));
			using (VelberoFolder utility = new VelberoFolder())
				Assert.Equal(new[] { "UCD 4: Unnecessary constructor declaration: class Helpers", "USP 4: Utility class with public constructor or mutable state: class Helpers",
						"UCD 6: Unnecessary constructor declaration: class Open", "USP 6: Utility class with public constructor or mutable state: class Open",
						"RINF 7: Method hides a non-virtual method", "RCD 9: Class may be useless: class Closed" },
					Messages(utility, "    public static class Fixed { public static int Twice(int x) { return x * 2; } }\n"
						+ "    public class Helpers { public static int Twice(int x) { return x * 2; } }\n"
						+ "    public class Kept { private Kept() { } public static int Twice(int x) { return x * 2; } }\n"
						+ "    public class Open { public Open() { } public static int Twice(int x) { return x * 2; } }\n"
						+ "    public class Copy { public new object MemberwiseClone() { return this; } }\n"
						+ "    internal class Lazy { static Lazy() { } private static int n; }\n"
						+ "    internal class Closed { static Closed() { } private Closed() { } }\n"
						+ "    public struct Keys { public const int A = 1; }\n",
						"+UCD", "+USP", "+RINF", "+RCD"));
		}
	}
}
