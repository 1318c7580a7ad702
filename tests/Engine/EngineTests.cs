/*
 * Exercises the audit engine end to end. Each test writes C# source into its own temporary folder
 * held in m_velbero, then runs the command-line entry point in-process and checks what it prints
 * or the XML report file it writes. The listing test instead runs the program as a separate
 * process. Two tests build the converted model, or a method's data-flow graph, straight from the
 * folder and inspect it. xUnit builds a new instance for each test, so no test sees another's
 * files; Dispose deletes the folder. Most rule checks go through Violations, which keeps only
 * "ID@file:line", so message text is not compared.
 */
using System.Collections.Generic;
using System.Diagnostics;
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
	public class EngineTests : System.IDisposable
	{
		const string Calc = "namespace Demo\n{\n    public class Calc\n    {\n        public int Ratio()\n        {\n            int x = 0;\n            return 10 / x;\n        }\n    }\n}\n";

		/// <summary>
		/// Owned by this instance; Dispose deletes the folder and everything the test wrote into
		/// it.
		/// </summary>
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void StartAuditsAFolderOfSources()
		{
			// Two analyzers are enabled, but Ratio holds no empty block, so only the division is
			// reported; Trim drops the trailing newline before the exact comparison.
			string text = m_velbero.Run(Calc, "+DBZ", "+SEB");
			Assert.Equal("DBZ [severity 2] " + Path.Combine(m_velbero.Dir, "T.cs") + ":8: Division by zero", text.Trim());
		}

		[Fact]
		public void ListShowsEachCategoryWithItsAnalyzers()
		{
			m_velbero.Source(Calc);
			// The listing is read from a separate process started with the Mono runtime on the
			// executable beside the test assembly, so its exit code can be checked as well.
			string exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "velbero.exe");
			var start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + m_velbero.Dir + "\" --list")
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			string[] lines;
			using (Process velbero = Process.Start(start))
			{
				// Standard error is drained asynchronously while standard output is read to the
				// end, so a full error pipe cannot stall the child and leave ReadToEnd waiting.
				velbero.StandardError.ReadToEndAsync();
				lines = velbero.StandardOutput.ReadToEnd().Split('\n');
				velbero.WaitForExit();
				Assert.Equal(0, velbero.ExitCode);
			}
			// Category headings are the non-empty lines that do not start with a tab, while
			// analyzers are tab-indented beneath them, so this fixes both the names and the order
			// of all seven categories.
			Assert.Equal(new[] { "Declarations", "Expressions", "Statements", "Data flow", "Synchronization", "Duplicated code", "Enterprise beans" },
				lines.Where(l => l.Length > 0 && l[0] != '\t'));
			// IndexOf gives -1 when the line is absent, which falls outside the range; otherwise
			// SEB must sit between the "Statements" and "Data flow" headings, that is, inside
			// Statements.
			int seb = System.Array.IndexOf(lines, "\tSEB (Empty block or statement)");
			Assert.InRange(seb, System.Array.IndexOf(lines, "Statements"), System.Array.IndexOf(lines, "Data flow"));
		}

		[Fact]
		public void MinusLeavesAnAnalyzerOutOfTheChosenCategory()
		{
			// "+dataflow" enables a whole category, and "-DBZ" then removes one analyzer from it;
			// the second output must equal the first with exactly the DBZ lines gone, in the same
			// order.
			string[] all = m_velbero.Run(Calc, "+dataflow").Split('\n');
			string[] rest = m_velbero.Run(Calc, "+dataflow", "-DBZ").Split('\n');
			Assert.Contains(all, l => l.StartsWith("DBZ "));
			Assert.Equal(all.Where(l => !l.StartsWith("DBZ ")), rest);
		}

		// one rule of each group the engine dispatches, firing on line 5 and quiet on a near case
		// (or suppressed by a $SUP-ID$ comment after the statement)
		[Theory]
		[InlineData("PPA", "public int n; public void F() { }", "private int n; public void F() { }")]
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
			// Only the firing text goes through Replace: its "#" becomes ten copies of "n = n + v;
			// ", so the DCCB case gets two branches holding the same run of ten statements, while
			// the other cases hold no "#".
			string repeated = string.Concat(Enumerable.Repeat("n = n + v; ", 10));
			Assert.Equal(new[] { id + "@T.cs:5" }, m_velbero.Violations(firing.Replace("#", repeated), "+" + id));
			Assert.Empty(m_velbero.Violations(quiet, "+" + id));
		}

		/// <summary>
		/// Records, for each method call the recursive walk reaches, the kind of its target
		/// expression and the name of the declaration that target refers to, or "none" when the
		/// call has no target.
		/// </summary>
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
			// string.Format is called through the keyword type, and the single recorded call must
			// have a class-access target that refers to String.
			string dir = m_velbero.Source("class T { string F(int a) { return string.Format(\"{0}\", a); } }");
			// The model is built here without the command line: the folder is opened through the
			// source model, then converted.
			AptModel model = new com.elrevia.velbero.converter.SciToApt(com.tormera.openapi.sci.SciModelAccess.openFolder(dir)).convertModel();
			CallTargets calls = new CallTargets();
			new AptRecursiveVisitor(calls).visit(model.findClass("T"));
			Assert.Equal(new[] { AptObject.CLASS_ACCESS_EXPRESSION + " String" }, calls.found);
		}

		/// <summary> The mnemonics of the tuples of class T's one method, in list order, leaving out labels, no-ops and variable reads. </summary>
		List<string> Tuples(string method)
		{
			string dir = m_velbero.Source("class T { " + method + " }");
			AptModel model = new com.elrevia.velbero.converter.SciToApt(com.tormera.openapi.sci.SciModelAccess.openFolder(dir)).convertModel();
			// The graph is built for the first method of T; its tuples form a linked list that is
			// followed through getNext until null.
			var graph = new com.elrevia.velbero.@internal.dataflow.flowgraph.DataFlowGraph(model.findClass("T").getMethods()[0]);
			var found = new List<string>();
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = graph.getTupleList(); tuple != null; tuple = tuple.getNext())
				if (tuple.mnemo() != "LABEL" && tuple.mnemo() != "NOP" && tuple.mnemo() != "VAR")
					found.Add(tuple.mnemo());
			return found;
		}

		// the array is allocated, then each element stored into it, then the array assigned to a
		[Theory]
		[InlineData("int F(int x) { int[] a = new int[] { x, 2 }; return a[0]; }")]
		[InlineData("int F(int x) { int[] a = { x, 2 }; return a[0]; }")]
		public void ArrayIsAllocatedBeforeItsElementsAreStored(string method)
		{
			// Both initializer forms must give the same sequence: NEWARR first, then an IDX and
			// ASG pair for each of the two elements, then the ASG that stores the array into a.
			Assert.Equal(new[] { "NEWARR", "IDX", "ASG", "IDX", "ASG", "ASG", "IDX", "ASG", "RETURN" }, Tuples(method));
		}

		[Fact]
		public void ParameterChangesTheResultAndIsSavedAndReadBack()
		{
			const string compare = "public bool F(int x) { return x == 3; }";
			string cfg = Path.Combine(m_velbero.Dir, "audit.cfg");
			Assert.Empty(m_velbero.Violations(compare, "+PCSS"));
			Assert.Equal(new[] { "PCSS@T.cs:5" }, m_velbero.Violations(compare, "+PCSS", "--p", "Side=left", "--cfg", cfg));
			Assert.Equal(new[] { "PCSS@T.cs:5" }, m_velbero.Violations(compare, "+PCSS", "--cfg", cfg));
		}

		[Fact]
		public void SummaryReportCountsTheViolationsOfEachAnalyzer()
		{
			string file = Path.Combine(m_velbero.Dir, "summary.xml");
			string source = Path.Combine(m_velbero.Dir, "T.cs");
			m_velbero.Run("namespace Demo.Flow\n{\n    public class T\n    {\n        public bool F(int x) { return x == 3; }\n    }\n}\n",
				"+PCSS", "+NLC", "--p", "Side=left", "--report", "--f", file);
			XElement project = XElement.Load(file);
			Assert.Equal("2", (string) project.Attribute("violations"));
			// Each descriptor element contributes its ID, its own violation count and file:line
			// for each violation under it, so the total of 2 is split as one per analyzer, NLC
			// before PCSS.
			Assert.Equal(new[] { "NLC 1 " + source + ":5", "PCSS 1 " + source + ":5" }, project.Elements("descripror").SelectMany(d => d.Elements("violation")
				.Select(v => d.Attribute("ID").Value + " " + d.Attribute("violations").Value + " " + v.Attribute("file").Value + ":" + v.Attribute("line").Value)));
		}

		[Fact]
		public void SummaryReportIsWellFormedForAPathHoldingAnAmpersand()
		{
			string file = Path.Combine(m_velbero.Dir, "summary.xml");
			string source = Path.Combine(m_velbero.Dir, "R&D", "Calc.cs");
			Directory.CreateDirectory(Path.GetDirectoryName(source));
			File.WriteAllText(source, Calc);
			m_velbero.Run("namespace Other\n{\n}\n", "+DBZ", "--report", "--f", file);
			XElement project = XElement.Load(file);
			Assert.Equal(new[] { source + ":8" }, project.Descendants("violation").Select(v => v.Attribute("file").Value + ":" + v.Attribute("line").Value));
		}

		[Fact]
		public void InterfaceMembersArePublic()
		{
			Assert.Equal(new[] { "MNOM@T.cs:5" }, m_velbero.Violations(
				"public interface IKind { const int Any = -1; int Kind(); } public interface IShape : IKind { int Kinds(); }", "+FUTV", "+MNOM"));
		}

		[Fact]
		public void NullReturnedAsAnArrayIsNoIncompatibleCast()
		{
			// With "#" replaced by a string literal, Find may return a string that Count casts to
			// int[], and MIC reports it; with null in its place the cast must not be reported.
			const string methods = "public object Find(bool a) { if (a) { return #; } return new int[1]; } public int Count() { int[] v = (int[]) Find(true); return v.Length; }";
			Assert.Equal(new[] { "MIC@T.cs:5" }, m_velbero.Violations(methods.Replace("#", "\"none\""), "+MIC"));
			Assert.Empty(m_velbero.Violations(methods.Replace("#", "null"), "+MIC"));
		}

		[Fact]
		public void NullableDividedByAnIntIsNoConstant()
		{
			// a is a nullable int divided by an int parameter, so EVC must not report.
			Assert.Empty(m_velbero.Violations("public int? F(int b) { int? a = 6; return a / b; }", "+EVC"));
		}

		[Fact]
		public void ConstantFieldAsAConditionBranchesOnItsValue()
		{
			// The condition is the constant false, so the assignment x = 0 lies on a branch that
			// is never taken: SU reports it, and DBZ stays quiet because no taken path sets x to
			// zero.
			Assert.Equal(new[] { "SU@T.cs:5" }, m_velbero.Violations(
				"const bool Off = false; public int F(int x) { if (Off) { x = 0; } return 10 / x; }", "+DBZ", "+SU"));
		}

		[Fact]
		public void MinimumNegatedOnOneBranchOverflowsWhenNegatedAgainAfterIt()
		{
			Assert.Equal(new[] { "IOU@T.cs:5", "IOU@T.cs:5" }, m_velbero.Violations(
				"public int F(bool c) { int x = -2147483647; x--; if (c) { x = -x; } return -x; }", "+IOU"));
		}

		[Fact]
		public void XmlOutputFileListsTheViolations()
		{
			string file = Path.Combine(m_velbero.Dir, "audit.xml");
			// With --xml and --f, nothing is printed, and the report goes to the file; the
			// namespace is changed so the package property can be checked as "Demo.Flow".
			Assert.Equal("", m_velbero.Run(Calc.Replace("namespace Demo", "namespace Demo.Flow"), "+DBZ", "--xml", "--f", file));
			XElement audit = XElement.Load(file);
			XElement result = Assert.Single(audit.Elements("testresult"));
			// Properties are keyed by their name attribute; ToDictionary throws if a name repeats.
			var properties = result.Elements("property").ToDictionary(p => (string) p.Attribute("name"));
			Assert.Equal("DBZ", (string) properties["id"].Attribute("value"));
			Assert.Equal("Demo.Flow", (string) properties["package"].Attribute("value"));
			Assert.Equal(Path.Combine(m_velbero.Dir, "T.cs"), (string) properties["url"].Attribute("file"));
			Assert.Equal("8", (string) properties["url"].Attribute("line"));
		}
	}
}
