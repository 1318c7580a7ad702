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
			string prefix = id + " [severity 1] " + Path.Combine(m_velbero.Dir, "T.cs") + ":";
			return text.Split('\n').Where(l => l.Length > 0).Select(l => l.StartsWith(prefix) ? l.Substring(prefix.Length) : l).ToArray();
		}

		[Fact]
		public void OneCharacterNameIsReportedWithTheNamesAllowedForItsType()
		{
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
				string text = m_velbero.Run(header + "namespace Demo\n{\n    public class T { }\n}\n", "+PFC");
				return text.Split('\n').Where(l => l.Length > 0).Select(l => l.Substring(l.IndexOf(": ", l.IndexOf(".cs:")) + 2)).ToArray();
			}
			Assert.Empty(Header("// The T of Demo.\n"));
			Assert.Equal(new[] { "File comment does not name the first class" }, Header("/* Demo */\n"));
			Assert.Equal(new[] { "File comment missing: T.cs" }, Header(""));
		}
	}
}
