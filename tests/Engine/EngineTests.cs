using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.elrevia.velbero.apt;
using Xunit;

namespace Elrevia.Together.Tests.Engine
{
	/// <summary>
	/// Audits run through the command-line start (velbero FOLDER options): C# source written for
	/// each test, read by the source model, converted, audited with the shipped manifest.
	/// </summary>
	public class EngineTests
	{
		const string Calc = "namespace Demo\n{\n    public class Calc\n    {\n        public int Ratio()\n        {\n            int x = 0;\n            return 10 / x;\n        }\n    }\n}\n";

		static string Folder(string source)
		{
			string dir = Path.Combine(Path.GetTempPath(), "velbero-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "T.cs"), source);
			return dir;
		}

		/// <summary> What the program prints on standard output. </summary>
		static string Run(string dir, params string[] options)
		{
			var output = new StringWriter();
			TextWriter saved = System.Console.Out;
			System.Console.SetOut(output);
			try
			{
				com.elrevia.velbero.cli.Program.Main(new[] { dir }.Concat(options).ToArray());
			}
			finally
			{
				System.Console.SetOut(saved);
			}
			return output.ToString();
		}

		/// <summary> "ID@file:line" of each violation printed for one class holding the members. </summary>
		static string[] Violations(string members, params string[] options)
		{
			string text = Run(Folder("namespace Demo\n{\n    public class T\n    {\n        " + members + "\n    }\n}\n"), options);
			return text.Split('\n').Where(l => l.Contains(" [severity ")).Select(l => l.Substring(0, l.IndexOf(' ')) + "@"
				+ Path.GetFileName(l.Substring(l.IndexOf("] ") + 2, l.IndexOf(": ") - l.IndexOf("] ") - 2))).ToArray();
		}

		[Fact]
		public void StartAuditsAFolderOfSources()
		{
			string dir = Folder(Calc);
			string text = Run(dir, "+DBZ", "+SEB");
			Assert.Equal("DBZ [severity 2] " + Path.Combine(dir, "T.cs") + ":8: Division by zero", text.Trim());
		}

		// one rule of each group the engine dispatches, firing on line 5 and quiet on a near case
		// (or suppressed by a $SUP-ID$ comment after the statement)
		[Theory]
		[InlineData("PPA", "public int n;", "private int n;")]
		[InlineData("NLC", "public int F(int a) { return a * 7; }", "public int F(int a) { return a * 1; }")]
		[InlineData("SEB", "public void F() { }", "public void F() { F(); }")]
		[InlineData("DBZ", "public int F() { int x = 0; return 10 / x; }", "public int F() { int x = 2; return 10 / x; }")]
		[InlineData("DBZ", "public int F() { int x = 0; return 10 / x; }", "public int F() { int x = 0; return 10 / x; // $SUP-DBZ$\n}")]
		[InlineData("RC", "private int n; public void A() { lock (this) { n = 1; } } public void B() { n = 2; }",
			"private int n; public void A() { lock (this) { n = 1; } } public void B() { lock (this) { n = 2; } }")]
		[InlineData("DCCB", "private int n; public void F(int v) { if (v > 0) { #v = 1; } else { #v = 2; } }",
			"private int n; public void F(int v) { if (v > 0) { v = 1; } else { n = n + v; v = 2; } }")]
		public void RuleFiresAndStaysQuiet(string id, string firing, string quiet)
		{
			string repeated = string.Concat(Enumerable.Repeat("n = n + v; ", 10));
			Assert.Equal(new[] { id + "@T.cs:5" }, Violations(firing.Replace("#", repeated), "+" + id));
			Assert.Empty(Violations(quiet, "+" + id));
		}

		sealed class CallTargets : AptVisitor
		{
			internal readonly List<string> found = new List<string>();
			public override void visitMethodCallExpression(AptMethodCallExpression call)
			{
				AptExpression target = call.getTarget();
				found.Add(target == null ? "none" : ((AptObject) target).getKind() + " " + target.getReferencedDeclaration().getName());
			}
		}

		[Fact]
		public void TypeWrittenAsExpressionIsAccessToItsClass()
		{
			string dir = Folder("class T { string F(int a) { return string.Format(\"{0}\", a); } }");
			AptModel model = new com.elrevia.velbero.converter.SciToApt(com.tormera.openapi.sci.SciModelAccess.openFolder(dir)).convertModel();
			CallTargets calls = new CallTargets();
			new AptRecursiveVisitor(calls).visit(model.findClass("T"));
			Assert.Equal(new[] { AptObject.CLASS_ACCESS_EXPRESSION + " String" }, calls.found);
		}

		[Fact]
		public void ParameterChangesTheResultAndIsSavedAndReadBack()
		{
			const string compare = "public bool F(int x) { return x == 3; }";
			string cfg = Path.Combine(Folder(""), "audit.cfg");
			Assert.Empty(Violations(compare, "+PCSS"));
			Assert.Equal(new[] { "PCSS@T.cs:5" }, Violations(compare, "+PCSS", "--p", "Side=left", "--cfg", cfg));
			Assert.Equal(new[] { "PCSS@T.cs:5" }, Violations(compare, "+PCSS", "--cfg", cfg));
		}

		[Fact]
		public void SummaryReportCountsTheViolationsOfEachAnalyzer()
		{
			string dir = Folder("namespace Demo\n{\n    public class T\n    {\n        public bool F(int x) { return x == 3; }\n    }\n}\n");
			string file = Path.Combine(dir, "summary.xml");
			Run(dir, "+PCSS", "+NLC", "--p", "Side=left", "--report", "--f", file);
			XElement project = XElement.Load(file);
			Assert.Equal("2", (string) project.Attribute("violations"));
			Assert.Equal(new[] { "NLC 1 Demo/T.cs:5", "PCSS 1 Demo/T.cs:5" }, project.Elements("descripror").SelectMany(d => d.Elements("violation")
				.Select(v => d.Attribute("ID").Value + " " + d.Attribute("violations").Value + " " + v.Attribute("file").Value + ":" + v.Attribute("line").Value)));
		}

		[Fact]
		public void XmlOutputFileListsTheViolations()
		{
			string dir = Folder(Calc);
			string file = Path.Combine(dir, "audit.xml");
			Assert.Equal("", Run(dir, "+DBZ", "--xml", "--f", file));
			XElement audit = XElement.Load(file);
			XElement result = Assert.Single(audit.Elements("testresult"));
			var properties = result.Elements("property").ToDictionary(p => (string) p.Attribute("name"));
			Assert.Equal("DBZ", (string) properties["id"].Attribute("value"));
			Assert.Equal("Demo", (string) properties["package"].Attribute("value"));
			Assert.Equal(Path.Combine(dir, "T.cs"), (string) properties["url"].Attribute("file"));
			Assert.Equal("8", (string) properties["url"].Attribute("line"));
		}
	}
}
