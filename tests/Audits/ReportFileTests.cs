using System.IO;
using System.Linq;
using System.Xml.Linq;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// The summary report the command-line audit writes with --report --f, for findings on a file
	/// (a compilation unit, in no namespace) beside findings on a class.
	/// </summary>
	public class ReportFileTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void ReportNamesEachViolationsFileByItsPath()
		{
			string file = Path.Combine(m_velbero.Dir, "report.xml");
			m_velbero.Run("namespace Demo\n{\n    public class T\n    {\n        public int count;\n"
				+ "        public int Sum(int a) { return a + a + a + a + a + a + a + a + a + a + a + a + a + a + a + a + a + a; }\n"
				+ "        public int Twice(int a) { return a + a + a + a + a + a + a + a + a + a + a + a + a + a + a + a + a; }\n"
				+ "    }\n}\n",
				"+LL", "+PFC", "+PPA", "--report", "--f", file);
			XElement project = XElement.Load(file);
			string source = Path.Combine(m_velbero.Dir, "T.cs");
			Assert.Equal(new[] { "LL " + source + ":6", "LL " + source + ":7", "PFC " + source + ":1", "PPA " + source + ":5" },
				project.Elements("descripror").SelectMany(d => d.Elements("violation").Select(v =>
					d.Attribute("ID").Value + " " + v.Attribute("file").Value + ":" + v.Attribute("line").Value)));
		}
	}
}
