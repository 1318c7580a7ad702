/*
 * Runs the command-line audit on one source with chosen rules enabled and checks the violation
 * lines it prints: counted loops against while (true), casts between the user's own classes, and a
 * protected field in a sealed class. Each test turns the printed output into "ID line: message"
 * through Messages and compares it, in order, with the expected array.
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit prints for counted loops, casts between classes of the user's own
	/// and members of a sealed class.
	/// </summary>
	public class LoopCastTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		/// <summary>
		/// xUnit builds a new instance for each test and calls Dispose after it, so every test gets
		/// its own VelberoFolder.
		/// </summary>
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

		[Fact]
		public void CountedLoopIsNoInfiniteLoopButWhileTrueIs()
		{
			Assert.Equal(new[] { "IL 10: Infinite loop" },
				Messages("namespace Demo\n{\n    public class T\n    {\n        int f;\n"
					+ "        public int A(int p) { int s = 0; for (int i = 0; i < 2; i++) { s = s + i; } return s; }\n"
					+ "        public int B(int p) { int s = 0; int i = 0; while (i < 2) { s = s + i; ++i; } for (int k = 3; k > 0; k--) { s = s + k; } return s; }\n"
					+ "        public int C(int p) { int s = 0; p = 0; while (p < 3) { s = s + p; p++; } return s; }\n"
					+ "        public int D(int p) { int s = 0; f = 3; while (f > 0) { s = s + f; --f; } return s; }\n"
					+ "        public void E() { int s = 0; while (true) { s = s + 1; } }\n    }\n}\n",
					"IL", "CSR", "EVC", "CVSBF"));
		}

		[Fact]
		public void CastIsReportedOnlyWhereTheKnownTypeCannotBeTheTarget()
		{
			Assert.Equal(new[] { "CTCOC 10: Cast to an incompatible class: type Demo.Dog" },
				Messages("namespace Demo\n{\n    public class Animal { }\n    public class Dog : Animal { }\n    public class T\n    {\n"
					+ "        public Animal Up() { Dog d0 = new Dog(); Animal x = (Animal)d0; return x; }\n"
					+ "        public Dog Down() { Animal b = new Dog(); return (Dog)b; }\n"
					+ "        public Dog Never()\n        { object s = \"text\"; return (Dog)s; }\n    }\n}\n",
					"CTCOC"));
		}

		[Fact]
		public void ProtectedFieldOfSealedClassIsUnnecessary()
		{
			Assert.Equal(new[] { "UMM 3: Unnecessary modifier: 'protected', field, sealed class" },
				Messages("namespace Demo\n{\n    public sealed class Quiet { protected int level; public int Level() { return level; } }\n}\n", "UMM"));
		}
	}
}
