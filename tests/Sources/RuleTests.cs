/*
 * Builds two projects in the constructor. The C# one has an abstract Plant with an indexer, a
 * constructor, two Foo overloads and a virtual Legs, plus a sealed Stone, Tree and IShade; the
 * VB.NET one has matching types. The C# project is open first, and a test reassigns m_project when
 * it opens the VB one so that Find looks under it. After edits, Source reads the written C# and
 * Errors compiles it with Roslyn against the core library only, so an edit passes only if the
 * sources still build. ApplyOnBoard drives the pattern wizard through its private controls by
 * reflection.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// The rules of the sources on what the model makes or changes, on a C# and a VB.NET project of a
	/// user's own opened by the start: what the compiler would refuse is refused, and the sources
	/// still compile; the patterns' jobs, which the licence guards, are tried behind the check.
	/// </summary>
	[Collection("Start")]
	public class RuleTests : IDisposable
	{
		/// <summary>
		/// These are the lookup flags ApplyOnBoard uses to reach the wizard's private fields.
		/// </summary>
		private const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "rules-vb-" + Guid.NewGuid().ToString("N"));
		private Entity m_project;

		public RuleTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			File.WriteAllText(Path.Combine(m_cs, "Garden.cs"), "namespace Garden\n{\n    public abstract class Plant\n    {\n        public int this[int index] { get { return 0; } set { } }\n\n"
				+ "        public Plant(int n)\n        {\n        }\n\n        public void Foo(int a)\n        {\n        }\n\n        public void Foo(string s)\n        {\n        }\n\n"
				+ "        public virtual int Legs()\n        {\n            return 0;\n        }\n    }\n\n    public sealed class Stone\n    {\n    }\n\n    public class Tree\n    {\n    }\n\n    public interface IShade\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Garden.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_vb, "Garden.vb"), "Namespace Garden\n    Public Class Plant\n    End Class\n\n    Public NotInheritable Class Stone\n    End Class\n\n"
				+ "    Public Class Tree\n    End Class\n\n    Public Interface IShade\n    End Interface\nEnd Namespace\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_cs);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		private Entity Find(string path)
		{
			return (Entity)ModelAccess.getInstance().FindByName(m_project.getName() + "." + path);
		}

		private Entity Template(params string[] properties)
		{
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			// Properties come as name and value pairs: ("$name", "Foo", "Params", "int q") sets
			// $name to Foo and Params to "int q". An odd count throws on the missing value.
			for (int i = 0; i < properties.Length; i += 2)
				template.setPropertyValue(properties[i], properties[i + 1]);
			return template;
		}

		private string Source()
		{
			// All C# files are joined with \r removed, so text checks hold whatever line endings
			// were written.
			return string.Concat(Directory.GetFiles(m_cs, "*.cs").Select(File.ReadAllText)).Replace("\r", "");
		}

		/// <summary>The errors of compiling the C# project's sources as a library.</summary>
		private string[] Errors()
		{
			// Compiles the sources as a library that references only the assembly of object, so an
			// empty result means they build.
			return Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Garden", Directory.GetFiles(m_cs, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		/// <summary>The members of the kind in Plant: "name(Params)".</summary>
		private string[] Members(string metaclass)
		{
			// Each entry is "name(Params)", for example "Foo(int a)", and the entries are sorted,
			// so expected arrays must be given in sorted order.
			return Find("Garden.Plant").getChildEntities().Cast<Element>().Where(e => e.getUniqueName().getMetaclass() == metaclass).Select(e => e.getName() + "(" + e.getPropertyValue("Params") + ")").OrderBy(m => m).ToArray();
		}

		[Fact]
		public void A_member_with_the_name_and_parameter_types_of_another_is_refused()
		{
			// Plant already has an indexer taking an int, so creating another one is disabled.
			Assert.Equal("$create_indexer: disabled", HostSession.Run("$create_indexer", m_project.getName() + ".Garden.Plant"));
			// A constructor taking int duplicates Plant(int n) even though the parameter name
			// differs, so creation returns null.
			Assert.Null(Find("Garden.Plant").createChildEntity("Constructor", Template("Params", "int m")));
			// Foo(int q) clashes with Foo(int a), but Foo(double d) does not.
			Assert.Null(Find("Garden.Plant").createChildEntity("Operation", Template("$name", "Foo", "Params", "int q")));
			Assert.NotNull(Find("Garden.Plant").createChildEntity("Operation", Template("$name", "Foo", "Params", "double d")));
			Entity fooInt = Find("Garden.Plant").getChildEntities().Cast<Entity>().Single(e => e.getName() == "Foo" && e.getPropertyValue("Params") == "int a");
			// Changing Foo(int a) to take a string would duplicate Foo(string s), while long is
			// free.
			Assert.False(fooInt.canSetPropertyValue("Params", "string z"));
			Assert.True(fooInt.canSetPropertyValue("Params", "long z"));
			Assert.Contains("public void Foo(double d)", Source());
			Assert.Empty(Errors());
			// After reopening, the model holds only what the source holds: the refused members
			// were never written, and Foo(double d) was.
			HostSession.CloseProject();
			m_project = HostSession.OpenProject(m_cs);
			Assert.Equal(new[] { "this(int index)" }, Members("Indexer"));
			Assert.Equal(new[] { "Plant(int n)" }, Members("Constructor"));
			Assert.Equal(new[] { "Foo(double d)", "Foo(int a)", "Foo(string s)", "Legs()" }, Members("Operation"));
		}

		[Fact]
		public void Abstract_set_on_a_virtual_method_takes_the_place_of_virtual()
		{
			// Legs was virtual with a body; setting it abstract must replace virtual and leave no
			// body.
			Find("Garden.Plant.Legs").setPropertyValue("$abstract", bool.TrueString);
			Assert.Contains("public abstract int Legs();", Source());
			Assert.Empty(Errors());
		}

		[Fact]
		public void A_sealed_or_NotInheritable_class_takes_no_generalization()
		{
			foreach (string folder in new[] { m_cs, m_vb })
			{
				// Both projects go through the same steps, and m_project is reassigned so Find
				// looks in the one that is open.
				Entity project = m_project = HostSession.OpenProject(folder);
				ReferenceCollection diagram = Find("Garden").createChildReferenceCollection("Class Diagram", null);
				foreach (string type in new[] { "Stone", "Tree" })
					diagram.addReference(Find("Garden." + type), null);
				// The first argument is the class that would inherit. Tree cannot inherit from the
				// sealed Stone, while Stone may itself derive from Tree.
				Assert.Equal("$create_generalization_link: disabled", HostSession.Run("$create_generalization_link", project.getName() + ".Garden.Tree", project.getName() + ".Garden.Stone"));
				Assert.Equal("$create_generalization_link: done", HostSession.Run("$create_generalization_link", project.getName() + ".Garden.Stone", project.getName() + ".Garden.Tree"));
			}
			// In VB the Inherits line must come right under the NotInheritable class header.
			Assert.Contains("Public NotInheritable Class Stone\n        Inherits Tree", File.ReadAllText(Path.Combine(m_vb, "Garden.vb")).Replace("\r", ""));
			// The C# and the VB.NET sources must both still compile.
			Assert.Empty(Errors());
			Assert.Empty(Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Garden", new[] { Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(Path.Combine(m_vb, "Garden.vb"))) },
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error));
		}

		[Fact]
		public void A_type_takes_no_name_another_type_of_its_namespace_bears_in_VB_NET_in_any_case()
		{
			// C# names are case-sensitive, so IShade is taken but ishade is free.
			Assert.False(Find("Garden.Tree").canSetPropertyValue("$name", "IShade"));
			Assert.True(Find("Garden.Tree").canSetPropertyValue("$name", "ishade"));
			// VB.NET names ignore case, so tree and ISHADE are both refused while Bush is free.
			m_project = HostSession.OpenProject(m_vb);
			Assert.False(Find("Garden.Plant").canSetPropertyValue("$name", "tree"));
			Assert.False(Find("Garden.Plant").canSetPropertyValue("$name", "ISHADE"));
			Assert.True(Find("Garden.Plant").canSetPropertyValue("$name", "Bush"));
		}

		/// <summary>Behind the check: the pattern wizard on the class diagram Board, the pattern picked, the values typed into its grid, OK; the wizard's Errors tab where it stays open.</summary>
		private string ApplyOnBoard(string pattern, params string[] parameters)
		{
			ReferenceCollection diagram;
			// Board is a class diagram under Garden that the calling test names before calling
			// this.
			Element board = HostSession.Subject(m_project.getName() + ".Garden.Board", out diagram);
			IAction action = ActionsAccess.ActionRegistry.GetAction("$create_by_pattern");
			ActionContext context = HostSession.Context(action, board, diagram, null);
			// The action reports disabled, so the wizard is built directly on the same context.
			Assert.Equal("disabled", HostSession.State(action, context));
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(context, Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Class))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", Field).GetValue(wizard);
				// Looks at the top-level nodes and their direct children and picks the first whose
				// text is the pattern's name; First throws if none matches.
				patterns.SelectedNode = patterns.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == pattern);
				// The grid is the first control of the private properties panel, and its selected
				// object holds the pattern's parameters.
				object grid = ((PropertyGrid)((Panel)wizard.GetType().GetField("pnlPatternProperties", Field).GetValue(wizard)).Controls[0]).SelectedObject;
				for (int i = 0; i < parameters.Length; i += 2)
					TypeDescriptor.GetProperties(grid)[parameters[i]].SetValue(grid, parameters[i + 1]);
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
				TabControl tabs = (TabControl)wizard.GetType().GetField("tabctrlInfo", Field).GetValue(wizard);
				// Returns null if the wizard has closed; otherwise it returns the selected tab's
				// name and the error text, such as "tabpageErrors: ...".
				return !wizard.Visible ? null : tabs.SelectedTab.Name + ": " + ((RichTextBox)wizard.GetType().GetField("rtbxErrors", Field).GetValue(wizard)).Text;
			}
		}

		[Fact]
		public void Observer_applied_again_keeps_its_name_and_a_templet_name_left_empty_is_an_error()
		{
			ReferenceCollection board = Find("Garden").createChildReferenceCollection("Class Diagram", null);
			board.setPropertyValue("$name", "Board");
			// The pattern is applied twice, the second time with names set, and each application
			// on Board keeps the name Observer.
			Assert.Null(ApplyOnBoard("Observer"));
			Assert.Null(ApplyOnBoard("Observer", "Subject", "Weather", "Observer", "IWatcher"));
			Assert.Equal(new[] { "Observer", "Observer" }, board.getChildEntities().Cast<Element>().Where(e => e.getUniqueName().getMetaclass() == "Pattern").Select(e => e.getName()).ToArray());

			// An empty Subject name must leave the wizard on its Errors tab.
			string errors = ApplyOnBoard("Observer", "Subject", "", "Observer", "IRain");
			Assert.StartsWith("tabpageErrors: ", errors);
			Assert.Contains("No name given.", errors);
			// Nothing from the failed application may be written: there must be no IRain type and
			// no file named just ".cs".
			Assert.Null(Find("Garden.IRain"));
			Assert.False(File.Exists(Path.Combine(m_cs, ".cs")));
			Assert.Empty(Errors());
		}
	}
}
