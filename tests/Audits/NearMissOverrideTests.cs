/*
 * Runs the audit with MNOM on a class T whose methods differ from Base's virtual GetName and Start
 * by one swapped pair of adjacent letters, and checks the lines as "ID line: message".
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit reports for a method whose name nearly matches an inherited one.
	/// </summary>
	public class NearMissOverrideTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void NameWithTwoAdjacentLettersSwappedIsANearMiss()
		{
			string text = m_velbero.Run("namespace Demo\n{\n    public class Base { public virtual string GetName(string a) { return a; } public virtual void Start() { } }\n"
				+ "    public class T : Base\n    {\n        public string GetNmae(string a) { return a; }\n        public void Strat() { }\n    }\n}\n", "+MNOM");
			string file = Path.Combine(m_velbero.Dir, "T.cs") + ":";
			Assert.Equal(new[] { "MNOM 6: Method name nearly overrides an inherited method: method GetNmae",
				"MNOM 7: Method name nearly overrides an inherited method: method Strat" },
				text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + " " + l.Substring(l.IndexOf(file) + file.Length)).ToArray());
		}
	}
}
