using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// MANR reports every record: one of a library method or with a null argument that has no
	/// position does not stop the records after it, and the lines come in the same order each run.
	/// </summary>
	public class ManrCompleteTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary>"ID@file:line" of a finding, "  file:line" of each of its lines.</summary>
		string[] Lines(string source)
		{
			return m_velbero.Run(source, "+MANR").Split('\n').Where(l => l.Contains(": ")).Select(l => l.Contains(" [severity ")
				? l.Substring(0, l.IndexOf(' ')) + "@" + Path.GetFileName(l.Substring(l.IndexOf("] ") + 2, l.IndexOf(": ") - l.IndexOf("] ") - 2))
				: "  " + Path.GetFileName(l.Substring(0, l.IndexOf(": ")))).ToArray();
		}

		/// <summary>The records of IEnumerator.Current (a library method compared with null and
		/// dereferenced) and of the constructor this(null, 0) calls are reported before Find's; Find
		/// is reported, the constructor's parameter too, without a line for the null argument.</summary>
		[Fact]
		public void LibraryMethodAndNullArgumentWithoutPositionDoNotStopTheReport()
		{
			Assert.Equal(new[] { "MANR@T.cs:7", "  T.cs:11", "  T.cs:16", "MANR@T.cs:23", "  T.cs:25" },
				Lines("namespace Demo\n{\n    public class T\n    {\n        private string name;\n\n"
					+ "        private string Find(int k)\n        {\n            if (k > 0)\n                return \"x\";\n            return null;\n        }\n\n"
					+ "        public int Use(int k)\n        {\n            return Find(k).Length;\n        }\n\n"
					+ "        public T() : this(null, 0)\n        {\n        }\n\n"
					+ "        public T(string text, int n)\n        {\n            name = text.Trim();\n        }\n\n"
					+ "        public int Walk(System.Collections.IEnumerator e)\n        {\n            if (e.Current == null)\n                return 0;\n"
					+ "            return e.Current.GetHashCode();\n        }\n    }\n}\n"));
		}

		/// <summary>The dereferences in six namespaces are listed in the namespaces' order.</summary>
		[Fact]
		public void LinesFollowTheNamespacesInTheirOrder()
		{
			string[] users = { "Alpha", "Beta", "Gamma", "Delta", "Epsilon", "Zeta" };
			Assert.Equal(new[] { "MANR@T.cs:1", "  T.cs:2", "  T.cs:3", "  T.cs:4", "  T.cs:5", "  T.cs:6", "  T.cs:7", "  T.cs:8" },
				Lines("namespace Demo.Store { public class Repo { public static string Find(int k) {\n if (k > 0) return \"x\"; return null; } } }\n"
					+ string.Concat(users.Select(n => "namespace Demo." + n + " { public class User { public int Use(int k) { return Demo.Store.Repo.Find(k).Length; } } }\n"))));
		}
	}
}
