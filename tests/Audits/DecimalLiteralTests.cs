/*
 * Runs dataflow and expression rules over classes whose methods mix decimal, uint and double
 * literals with other code. It compares the violations printed, each as its rule ID followed by
 * the line and message after the path. Messages keeps only lines containing " [severity ", so
 * detail lines are dropped. The tests check three things: divisions by a zeroed parameter are
 * still found beside those literals, concatenating a number into a string is not taken as an
 * operation without effect, and a negated infinite result is reported.
 */
using System.IO;
using System.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// What the command-line audit prints for money code: methods holding decimal and uint literals,
	/// string concatenations with a number, a negated double that may be either infinity.
	/// </summary>
	public class DecimalLiteralTests : System.IDisposable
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
			// A kept line starts with the rule ID, up to the first space, and keeps everything
			// after the T.cs path.
			return text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + " " + l.Substring(l.IndexOf(file) + file.Length)).ToArray();
		}

		[Fact]
		public void MethodWithDecimalOrUintLiteralsKeepsItsDataflowFindings()
		{
			// Each method from Price to Sum sets spare to 0 before dividing 10 by it, so each is
			// expected once for DBZ. Rest's r and Count's u are assigned once from a literal and
			// never changed, which gives the two CVSBF findings.
			Assert.Equal(new[] { "DBZ 6: Division by zero", "CVSBF 7: Constant variable should be final", "DBZ 7: Division by zero",
					"DBZ 8: Division by zero", "DBZ 9: Division by zero", "CVSBF 10: Constant variable should be final", "DBZ 10: Division by zero",
					"DBZ 11: Division by zero" },
				Messages("namespace Demo\n{\n    public class T\n    {\n        const decimal Rate = 1.5m;\n"
					+ "        public decimal Price(decimal price, int spare) { spare = 0; return price * 2.5m + 10 / spare; }\n"
					+ "        public decimal Rest(int spare) { decimal r = 0m; spare = 0; int each = 10 / spare; return r + each; }\n"
					+ "        public decimal Fee(int spare) { spare = 0; int y = 10 / spare; return Rate * y; }\n"
					+ "        public decimal Fixed(int spare) { spare = 0; int y = 10 / spare; if (y > 0) { return y; } return 2.5m; }\n"
					+ "        public uint Count(int spare) { uint u = 5u; spare = 0; int y = 10 / spare; return u + (uint)y; }\n"
					+ "        public int Sum(decimal[] prices, int spare) { decimal total = 0m; foreach (decimal p in prices) { total += p; } spare = 0; return 10 / spare; }\n"
					+ "    }\n}\n",
					"DBZ", "CVSBF"));
		}

		[Fact]
		public void StringConcatenationWithZeroHasAnEffect()
		{
			// Label concatenates count into strings and is not expected. Sum and More each add a
			// zero count to a number and are each reported once.
			Assert.Equal(new[] { "ONE 6: Operation has no effect", "ONE 7: Operation has no effect" },
				Messages("namespace Demo\n{\n    public class T\n    {\n"
					+ "        public string Label(int total) { int count = 0; string s = total + \" \" + count; s += count; return s; }\n"
					+ "        public int Sum(int total) { int count = 0; return total + count; }\n"
					+ "        public int More(int total) { int count = 0; total += count; return total; }\n"
					+ "    }\n}\n",
					"ONE"));
		}

		[Fact]
		public void NegatedValueThatMayBeEitherInfinityIsStillFound()
		{
			// After zero is set to 0.0, q adds d, 1.0 / zero and -1.0 / zero, giving three
			// findings on that line. The negation in return -q still gives one finding on the next
			// line.
			Assert.Equal(new[] { "FIN 8: Floating-point result may be NaN or infinite", "FIN 8: Floating-point result may be NaN or infinite",
					"FIN 8: Floating-point result may be NaN or infinite", "FIN 9: Floating-point result may be NaN or infinite" },
				Messages("namespace Demo\n{\n    public class T\n    {\n"
					+ "        public double Neg(double d, double zero)\n        {\n            zero = 0.0;\n"
					+ "            double q = d + 1.0 / zero + -1.0 / zero;\n"
					+ "            return -q;\n        }\n    }\n}\n",
					"FIN"));
		}
	}
}
