using System.IO;
using System.Linq;
using com.elrevia.sci.csharp.example;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit is handed of C# declarations and calls (modifiers as written, a
	/// call through a delegate variable, auto-property accessors), and the type com.elrevia.sci.csharp gives a generic
	/// delegate's call.
	/// </summary>
	public class ModifierAuditTests : System.IDisposable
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
			return text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + " " + l.Substring(l.IndexOf(file) + file.Length)).ToArray();
		}

		/// <summary> The violations printed for one class holding the members. </summary>
		string[] Members(string id, params string[] members)
		{
			return Messages("namespace Demo\n{\n    public class T\n    {\n        " + string.Join("\n        ", members) + "\n    }\n}\n", id);
		}

		[Fact]
		public void InterfaceAndItsMembersHaveNoRedundantModifiersUnlessWritten()
		{
			Assert.Empty(Messages("namespace Demo\n{\n    public interface IWriter\n    {\n        void Write(string text);\n        int Count { get; }\n    }\n}\n", "OIM", "UMM"));
		}

		[Fact]
		public void CallThroughDelegateParameterOrLocalUsesIt()
		{
			Assert.Equal(new[] { "ULVFP 7: Local variable or parameter not used: unused" },
				Members("ULVFP",
					"public int A(System.Func<int, int> f) { return f(1); }",
					"public int B(System.Func<int, int> f) { System.Func<int, int> g = f; return g(2); }",
					"public int C(int unused) { return 3; }"));
		}

		[Fact]
		public void AutoPropertyAccessorsUseTheInstance()
		{
			Assert.Equal(new[] { "MCS 6: Member could be static", "MNUI 6: Method does not use the instance: method One" },
				Members("MCS", "public double Radius { get; set; }", "public int One() { return 1; }").Concat(
				Members("MNUI", "public double Radius { get; set; }", "public int One() { return 1; }")).ToArray());
		}

		[Fact]
		public void GenericDelegateCallHasTheVariablesTypeArgument()
		{
			File.WriteAllText(Path.Combine(m_velbero.Dir, "Box.cs"),
				"namespace Demo\n{\n    public class Box<T>\n    {\n        public T Item;\n"
				+ "        public TOut Map<TOut>(System.Func<T, TOut> f) { return f(Item); }\n    }\n}\n");
			string report = Resolve.describe(new[] { Path.Combine(m_velbero.Dir, "Box.cs") }, 6, 65);
			Assert.Equal("expression: f(Item)\nrefers to: parameter f\ntype: TOut\n", report);
		}
	}
}
