/*
 * Runs single audit rules over a class T built from member snippets and compares the messages
 * printed, stripped of the rule ID, severity and file path. Messages wraps the members, turns the
 * one rule on with a leading plus, and cuts the known prefix off each non-empty output line. A
 * line without that prefix, such as a detail line, keeps its full path, so some tests replace the
 * path with T.cs before comparing. FileCommentIsTheCommentTheFileStartsWith uses its own local
 * helper, because it varies what comes before the namespace.
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// Audit rules run through the command-line start on C# source written for each test, with the
	/// messages they print.
	/// </summary>
	public class AuditRuleTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary> The violations printed for one class holding the members, "line: message" each. </summary>
		string[] Messages(string id, params string[] members)
		{
			string text = m_velbero.Run("namespace Demo\n{\n    public class T\n    {\n        " + string.Join("\n        ", members) + "\n    }\n}\n", "+" + id);
			// This is the prefix of a violation line printed at severity 1; only lines starting
			// with it lose it, and any other line is returned whole.
			string prefix = id + " [severity 1] " + Path.Combine(m_velbero.Dir, "T.cs") + ":";
			return text.Split('\n').Where(l => l.Length > 0).Select(l => l.StartsWith(prefix) ? l.Substring(prefix.Length) : l).ToArray();
		}

		[Fact]
		public void OneCharacterNameIsReportedWithTheNamesAllowedForItsType()
		{
			// q is reported with the one name allowed for long, while l, which is that name, is
			// not.
			Assert.Equal(new[] { "5: One-character variable name: q (type long, allowed: l)" },
				Messages("UCVN", "public long F() { long q = 1; long l = 2; return q + l; }"));
		}

		[Fact]
		public void OperationIsReportedWhenAnOperandsValueMakesItHaveNoEffect()
		{
			Assert.Equal(new[] { "5: Operation has no effect", "6: Operation has no effect", "7: Operation has no effect", "8: Operation has no effect" },
				Messages("ONE",
					"public int A(int a) { int z = 0; return a + z; }",
					"public int B(int a) { int z = 0; return a - z; }",
					"public int C(int a) { int o = 1; return o * a; }",
					"public int D(int a) { int o = 1; return a / o; }",
					"public int E(int a) { int o = 1; return a + o; }",
					"public int F(int a) { int z = 0; return z - a; }",
					"public int G(int a) { int o = 1; return o / a; }"));
		}

		[Fact]
		public void FileCommentIsTheCommentTheFileStartsWith()
		{
			string[] Header(string header)
			{
				// Puts the header before the namespace and keeps, from each output line, only what
				// follows the first ": " after ".cs:", which is the message alone.
				string text = m_velbero.Run(header + "namespace Demo\n{\n    public class T { }\n}\n", "+PFC");
				return text.Split('\n').Where(l => l.Length > 0).Select(l => l.Substring(l.IndexOf(": ", l.IndexOf(".cs:")) + 2)).ToArray();
			}
			Assert.Empty(Header("// The T of Demo.\n"));
			Assert.Equal(new[] { "File comment does not name the first class" }, Header("/* Demo */\n"));
			// With no header at all, the message names the file instead of the class.
			Assert.Equal(new[] { "File comment missing: T.cs" }, Header(""));
		}

		[Fact]
		public void FormatItemWithAnAlignmentIsChecked()
		{
			// Both messages are expected for F, whose item {2} names a third argument where only
			// two are passed. G's alignments and format specifiers refer only to its two
			// arguments, so it gives nothing.
			Assert.Equal(new[] { "5: Bad format string: 1", "5: Bad format string: 2" },
				Messages("BFS", "public string F(int a, int b) { return string.Format(\"{0,5} {2}\", a, b); }",
					"public string G(int a, int b) { return string.Format(\"{0,-8:N2} {1:X}\", a, b); }"));
		}

		[Fact]
		public void OverloadFittingAnEarlierGroupOfItsNameIsReported()
		{
			// The first and third Put both take a key and an int, so the expected output is a
			// finding on the first Put followed by detail lines for it and the third. The path is
			// replaced by T.cs so that the detail lines compare alike.
			Assert.Equal(new[] { "5: Ambiguous overloaded methods: Put", "T.cs:5: Ambiguous overloaded methods: Put", "T.cs:7: Ambiguous overloaded methods" },
				Messages("IMCM", "public void Put(object key, int n) { }", "public void Put(int count) { }", "private void Put(string key, int n) { }")
					.Select(l => l.Replace(Path.Combine(m_velbero.Dir, "T.cs"), "T.cs")).ToArray());
		}

		[Fact]
		public void ExceptionThrownInATryWithACatchAllIsHandled()
		{
			// N's bare catch takes its own throw and M's call to N lets nothing out, so no finding
			// is expected even though M catches only Other.
			Assert.Empty(Messages("ENH", "public class Bad : System.Exception { }", "public class Other : System.Exception { }",
				"public static int N(int k) { try { if (k < 0) throw new Bad(); } catch { k = 0; } return k; }",
				"public static int M(int k) { try { return N(k); } catch (Other e) { return 0; } }"));
		}

		[Fact]
		public void ChainOfForwardingMethodsGoesOnIntoACycle()
		{
			// A and B forward to each other, while Z forwards to Y, Y to X and X to A. The finding
			// is expected at Z, where the chain starts, with detail lines following it through Y
			// and X and then A and B, each listed once although the cycle repeats.
			Assert.Equal(new[] { "7: Long chain of forwarding methods", "T.cs:8: Long chain of forwarding methods", "T.cs:9: Long chain of forwarding methods",
				"T.cs:5: Long chain of forwarding methods", "T.cs:6: Long chain of forwarding methods" },
				Messages("LMC", "public int A(int n) { return B(n); }", "public int B(int n) { return A(n); }",
					"public int Z(int n) { return Y(n); }", "public int Y(int n) { return X(n); }", "public int X(int n) { return A(n); }")
					.Select(l => l.Replace(Path.Combine(m_velbero.Dir, "T.cs"), "T.cs")).ToArray());
		}
	}
}
