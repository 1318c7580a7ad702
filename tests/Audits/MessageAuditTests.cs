using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit's messages name (an unread local variable, a type parameter's
	/// type, a namespace, which has no position), and that accessors are not reported as able to be
	/// static.
	/// </summary>
	public class MessageAuditTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary> "ID line: message" of each violation printed for one class holding the members. </summary>
		string[] Members(string[] ids, params string[] members)
		{
			string text = m_velbero.Run("namespace Demo\n{\n    public class T<K>\n    {\n        " + string.Join("\n        ", members) + "\n    }\n}\n", ids.Select(id => "+" + id).ToArray());
			string file = Path.Combine(m_velbero.Dir, "T.cs") + ":";
			return text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + " " + l.Substring(l.IndexOf(file) + file.Length)).ToArray();
		}

		[Fact]
		public void UnreadLocalVariableIsNamed()
		{
			Assert.Equal(new[] { "ULVFP 5: Local variable or parameter not used: width" },
				Members(new[] { "ULVFP" }, "public int F() { int width = 4; return 1; }"));
		}

		[Fact]
		public void OneCharacterNameOfATypeParameterNamesItsType()
		{
			Assert.Equal(new[] { "UCVN 5: One-character variable name: k (type K" },
				Members(new[] { "UCVN" }, "public void F(K k) { }").Select(m => m.Substring(0, m.IndexOf(", allowed"))).ToArray());
		}

		[Fact]
		public void NamespaceNamedInLowerCaseIsReportedWithoutAPosition()
		{
			string text = m_velbero.Run("namespace tools\n{\n    public class T\n    {\n    }\n}\n", "+NC");
			Assert.Equal(new[] { "NC [severity 1] : Naming conventions" }, text.Split('\n').Where(l => l.Contains(" [severity ")).ToArray());
		}

		[Fact]
		public void AccessorsThatUseNoInstanceMemberAreNotReportedAsStatic()
		{
			Assert.Equal(new[] { "MCS 7: Member could be static", "MNUI 7: Method does not use the instance: method One" },
				Members(new[] { "MCS", "MNUI" }, "public int Three { get { return 3; } }", "public int this[int i] { get { return i; } }", "public int One() { return 1; }"));
		}
	}
}
