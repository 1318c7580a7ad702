/*
 * Runs cast and type-test rules over full C# sources and compares each printed line that names
 * T.cs. Each line is rewritten as the rule ID, or a dash for a detail line, followed by the line
 * and message after the path. The sources declare small class hierarchies and locals assigned a
 * known object, so the rules can tell whether a cast or an is test has a fixed result. The last
 * test parses the output itself because it passes a maxcasts parameter.
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit prints for casts and type tests whose result the known type fixes.
	/// </summary>
	public class CastRuleTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		/// <summary> "ID line: message" of each violation printed for the source, "- line: message" of each of its details. </summary>
		string[] Messages(string source, params string[] ids)
		{
			// Each id becomes a plus argument that turns that rule on.
			string text = m_velbero.Run(source, ids.Select(id => "+" + id).ToArray());
			string file = Path.Combine(m_velbero.Dir, "T.cs") + ":";
			// A line starting with the path is a detail and is marked "-"; any other line keeps
			// its first word, the rule ID. Both keep the text after the path, which is the line
			// and message.
			return text.Split('\n').Where(l => l.Contains(file)).Select(l => (l.StartsWith(file) ? "-" : l.Substring(0, l.IndexOf(' '))) + " " + l.Substring(l.IndexOf(file) + file.Length)).ToArray();
		}

		[Fact]
		public void CastOfAKnownTypeDerivedFromTheTargetHasNoFixedResult()
		{
			Assert.Equal(new[] { "ITCOC 11: Cast or instanceof with a fixed result: type Demo.Cat, type Demo.Dog" },
				Messages("namespace Demo\n{\n    public interface IPet { }\n    public class Animal { }\n    public class Dog : Animal { }\n"
					+ "    public class Puppy : Dog { }\n    public class Cat : Animal, IPet { }\n    public class T\n    {\n"
					+ "        public Dog A() { Animal a = new Puppy(); return (Dog)a; }\n"
					+ "        public Dog B() { Animal b = new Cat(); return (Dog)b; }\n"
					+ "        public IPet C() { Animal c = new Cat(); return (IPet)c; }\n    }\n}\n",
					"ITCOC"));
		}

		[Fact]
		public void TypeTestOfAKnownTypeIsReportedAsAlwaysTrue()
		{
			// A tests a local assigned a string literal, so its is test is reported by both EVC
			// and CTCOC, with one detail line. B's value comes from a call, so nothing is reported
			// for it.
			Assert.Equal(new[] { "EVC 6: Expression value is constant", "CTCOC 6: Instanceof test always true: type System.String",
				"- 6: Instanceof test always true: known type System.String" },
				Messages("namespace Demo\n{\n    public class T\n    {\n        static object Get() { return \"y\"; }\n"
					+ "        public bool A() { object o = \"x\"; return o is string; }\n"
					+ "        public bool B() { object o = Get(); return o is string; }\n    }\n}\n",
					"CTCOC", "EVC"));
		}

		[Fact]
		public void CastRepeatedInOneBranchIsNotCountedAgainstTheOtherBranch()
		{
			// A casts o to string before the if and again inside the for loop of the then branch,
			// and to IComparable in the else branch. B casts o to three types in one expression,
			// with maxcasts set to 2.
			string text = m_velbero.Run("namespace Demo\n{\n    public class T\n    {\n"
				+ "        public int A(object o, bool f, int k)\n        {\n            int n = ((string)o).Length;\n"
				+ "            if (f)\n                for (int i = 0; i < k; i++)\n                    n += ((string)o).Length;\n"
				+ "            else\n                n += ((System.IComparable)o).GetHashCode();\n            return n;\n        }\n"
				+ "        public int B(object o) { return ((string)o).Length + ((System.IComparable)o).GetHashCode() + ((System.ICloneable)o).GetHashCode(); }\n"
				+ "    }\n}\n", "+DTC", "--p", "maxcasts=2");
			string file = Path.Combine(m_velbero.Dir, "T.cs") + ":";
			// Only B is expected, with two detail lines. In A, the string casts of one branch are
			// not counted together with the IComparable cast of the other.
			Assert.Equal(new[] { "DTC 15: Variable cast to several types", "- 15: Variable cast to several types", "- 15: Variable cast to several types" },
				text.Split('\n').Where(l => l.Contains(file)).Select(l => (l.StartsWith(file) ? "-" : l.Substring(0, l.IndexOf(' '))) + " " + l.Substring(l.IndexOf(file) + file.Length)).ToArray());
		}
	}
}
