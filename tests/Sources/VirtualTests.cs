/*
 * Checks how virtual, abstract, new and override modifiers are read from and written to C# and
 * VB.NET sources. It also checks that the pattern wizard rejects an invalid name, and that a
 * VB.NET project survives XMI export and import. The constructor writes Zoo.cs into m_cs with no
 * project file, and Farm.vbproj with Farm.vb into m_vb; it then starts the host and opens m_cs. A
 * test that needs the VB project reopens m_vb and replaces m_project, so Find resolves under that
 * project's name. ImportedVisualBasic writes its XMI file and its Target project inside m_cs, so
 * the recursive delete in Dispose also removes them.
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
using Elrevia.Together.XMIExchange.Wizards;
using Elrevia.Together.XMIExchange.util;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// Virtual and new members of a user's own C# and VB.NET projects opened by the start, read and written as the compiler
	/// takes them; a pattern given a bad name; a VB.NET project exported to XMI and imported into an empty one (the pattern
	/// wizard and the import are behind the licence: they are called).
	/// </summary>
	[Collection("Start")]
	public class VirtualTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "virtual-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "virtual-vb-" + Guid.NewGuid().ToString("N"));
		private Entity m_project;

		public VirtualTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// In this source, Animal is abstract with a virtual property Age and virtual methods
			// Run and Legs, while Weight is not virtual. Dog overrides Age and Run and hides Legs
			// with new.
			File.WriteAllText(Path.Combine(m_cs, "Zoo.cs"), "namespace Zoo\n{\n    public abstract class Animal\n    {\n        public virtual int Age { get; }\n\n        public virtual void Run()\n        {\n        }\n\n"
				+ "        public virtual int Legs()\n        {\n            return 4;\n        }\n\n        public int Weight()\n        {\n            return 0;\n        }\n    }\n\n"
				+ "    public class Dog : Animal\n    {\n        public override int Age { get; }\n\n        public override void Run()\n        {\n        }\n\n"
				+ "        public new int Legs()\n        {\n            return 3;\n        }\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Farm.vbproj"), "<Project />");
			// Run is Overridable and Eat is not. Cow hides Eat with Shadows, and its Feed names
			// IFeed.Feed in an Implements clause.
			File.WriteAllText(Path.Combine(m_vb, "Farm.vb"), "Namespace Farm\n    Public Class Animal\n        Public Overridable Sub Run()\n        End Sub\n\n        Public Sub Eat()\n        End Sub\n    End Class\n\n"
				+ "    Public Interface IFeed\n        Sub Feed(grams As Integer)\n    End Interface\n\n    Public Class Cow\n        Inherits Animal\n        Implements IFeed\n\n"
				+ "        Public Shadows Sub Eat()\n        End Sub\n\n        Public Sub Feed(grams As Integer) Implements IFeed.Feed\n        End Sub\n    End Class\nEnd Namespace\n");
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

		private static string Source(string folder)
		{
			// Concatenates the text of every .cs and .vb file in the folder, so callers can only
			// test whether a fragment is contained somewhere.
			return string.Concat(Directory.GetFiles(folder).Where(f => f.EndsWith(".cs") || f.EndsWith(".vb")).Select(File.ReadAllText)).Replace("\r", "");
		}

		/// <summary>The errors of compiling the folder's C# or VB.NET sources (its runtime embedded) as a library.</summary>
		private static string[] Errors(string folder)
		{
			// If the folder has any .vb file it is compiled as VB.NET, otherwise as C#.
			bool vb = Directory.GetFiles(folder, "*.vb").Length > 0;
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Farm", Directory.GetFiles(folder, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Zoo", Directory.GetFiles(folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			// Only Error diagnostics are returned; an empty array means the folder compiles.
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void Virtual_is_read_from_the_sources_and_written_into_them()
		{
			// Virtual reads "True" for a virtual member and null for one without the modifier.
			Assert.Equal(new[] { "True", null }, new[] { "Legs", "Weight" }.Select(m => Find("Zoo.Animal." + m).getPropertyValue("Virtual")));
			Find("Zoo.Animal.Weight").setPropertyValue("Virtual", bool.TrueString);
			// Dog.Run is already an override; the test only requires that the sources still
			// compile after Virtual is set on it.
			Find("Zoo.Dog.Run").setPropertyValue("Virtual", bool.TrueString);
			Assert.Contains("public virtual int Weight()", Source(m_cs));
			Assert.Empty(Errors(m_cs));
			m_project = HostSession.OpenProject(m_vb);
			Assert.Equal(new[] { "True", null }, new[] { "Run", "Eat" }.Select(m => Find("Farm.Animal." + m).getPropertyValue("Virtual")));
			// FalseString removes Overridable and TrueString adds it, as the next two assertions
			// check.
			Find("Farm.Animal.Run").setPropertyValue("Virtual", bool.FalseString);
			Find("Farm.Animal.Eat").setPropertyValue("Virtual", bool.TrueString);
			Assert.Contains("Public Sub Run()", Source(m_vb));
			Assert.Contains("Public Overridable Sub Eat()", Source(m_vb));
			Assert.Empty(Errors(m_vb));
		}

		[Fact]
		public void Abstract_set_and_taken_off_leaves_a_virtual_member_virtual()
		{
			// Both a method (Run) and a property (Age) are taken through abstract and back. Animal
			// is already an abstract class, so each step must compile.
			foreach (string member in new[] { "Run", "Age" })
			{
				Find("Zoo.Animal." + member).setPropertyValue("$abstract", bool.TrueString);
				Assert.Empty(Errors(m_cs));
				Find("Zoo.Animal." + member).setPropertyValue("$abstract", bool.FalseString);
				Assert.Empty(Errors(m_cs));
			}
			// When abstract is taken off, the member keeps its virtual modifier rather than losing
			// it.
			Assert.Contains("public virtual int Age { get; }", Source(m_cs));
			Assert.Contains("public virtual void Run()", Source(m_cs));
		}

		[Fact]
		public void Override_takes_the_place_of_new_which_is_read_from_new_and_Shadows()
		{
			// The C# "new" modifier is read as the New property.
			Assert.Equal("True", Find("Zoo.Dog.Legs").getPropertyValue("New"));
			// Setting Override replaces new. Animal.Legs is virtual, so the override compiles.
			Find("Zoo.Dog.Legs").setPropertyValue("Override", bool.TrueString);
			Assert.Contains("public override int Legs()", Source(m_cs));
			Assert.Empty(Errors(m_cs));
			m_project = HostSession.OpenProject(m_vb);
			// VB's Shadows is read as New, as C#'s new is.
			Assert.Equal("True", Find("Farm.Cow.Eat").getPropertyValue("New"));
		}

		[Fact]
		public void A_pattern_given_a_bad_name_says_the_name_is_not_valid()
		{
			// These flags let the test read the wizard's non-public instance fields through
			// reflection.
			const BindingFlags field = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
			ReferenceCollection diagram = Find("Zoo").createChildReferenceCollection("Class Diagram", null);
			diagram.setPropertyValue("$name", "Board");
			// Subject returns the diagram element named Board and, through the out argument,
			// replaces diagram.
			Element board = HostSession.Subject(m_project.getName() + ".Zoo.Board", out diagram);
			IAction action = ActionsAccess.ActionRegistry.GetAction("$create_by_pattern");
			ActionContext context = HostSession.Context(action, board, diagram, null);
			// The action reports itself disabled in this context, so the wizard is built directly
			// instead of through it.
			Assert.Equal("disabled", HostSession.State(action, context));
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(context, Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Class))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", field).GetValue(wizard);
				// The search covers only top-level nodes and their direct children, and First
				// throws if "Observer" is not among them.
				patterns.SelectedNode = patterns.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == "Observer");
				// The first control in the properties panel is taken to be a PropertyGrid; its
				// SelectedObject holds the pattern's parameters.
				object grid = ((PropertyGrid)((Panel)wizard.GetType().GetField("pnlPatternProperties", field).GetValue(wizard)).Controls[0]).SelectedObject;
				TypeDescriptor.GetProperties(grid)["Subject"].SetValue(grid, "1Rain");
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
				// An OK close with the invalid name "1Rain", which begins with a digit, leaves the
				// wizard open, and the reason appears in its error box.
				Assert.True(wizard.Visible);
				Assert.Contains("1Rain is not a valid name.", ((RichTextBox)wizard.GetType().GetField("rtbxErrors", field).GetValue(wizard)).Text);
			}
			// The refused pattern wrote nothing, so the C# sources still compile.
			Assert.Empty(Errors(m_cs));
		}

		/// <summary>The VB.NET project exported to XMI and imported into an empty VB.NET project: its folder.</summary>
		private string ImportedVisualBasic()
		{
			// m_project stays on the VB source project after this call; the target project is
			// opened only for the import.
			m_project = HostSession.OpenProject(m_vb);
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(m_project);
			data.setFileName(Path.Combine(m_cs, "farm.xml"));
			XMIExportDialog.export(data, 0, false);
			string target = Path.Combine(m_cs, "Target");
			Directory.CreateDirectory(target);
			// The target holds only an empty project file, so every .vb file in it comes from the
			// import.
			File.WriteAllText(Path.Combine(target, "Target.vbproj"), "<Project />");
			XMI11Import.importXMI(new XMIImportData(HostSession.OpenProject(target), Path.Combine(m_cs, "farm.xml")));
			return target;
		}

		[Fact]
		public void A_VB_NET_class_imported_from_XMI_gets_a_file_of_its_name()
		{
			string target = ImportedVisualBasic();
			string[] files = Directory.GetFiles(target, "*.vb").Select(Path.GetFileName).ToArray();
			// Each class and interface must have a file named after it; other files in the folder
			// are allowed.
			Assert.Superset(new[] { "Animal.vb", "Cow.vb", "IFeed.vb" }.ToHashSet(), files.ToHashSet());
			// No file may carry a default name beginning with "Class" or "Interface".
			Assert.DoesNotContain(files, f => f.StartsWith("Class") || f.StartsWith("Interface"));
		}

		[Fact]
		public void A_VB_NET_class_imported_from_XMI_implements_its_interface_s_members()
		{
			string target = ImportedVisualBasic();
			// The imported Cow must keep the Implements clause, or the compile below would fail on
			// the unimplemented IFeed member.
			Assert.Contains("Sub Feed(grams As Integer) Implements IFeed.Feed", Source(target));
			Assert.Empty(Errors(target));
		}
	}
}
