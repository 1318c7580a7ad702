using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.GenDoc;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// Jobs a user runs on a C# or VB.NET project of his own opened by the start, each refused by the
	/// licence from the start and tried behind the check.
	/// </summary>
	[Collection("Start")]
	public class PatternUndoTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Zoo" + Guid.NewGuid().ToString("N"));
		private readonly string m_directory = Directory.GetCurrentDirectory();

		public PatternUndoTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Applies Observer on the element named as the pattern wizard does behind the licence check:
		/// the pattern picked, its parameters typed, OK pressed; gives what the Errors tab shows.
		/// </summary>
		internal static string ApplyObserver(string element, string subject, string observer)
		{
			System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(HostSession.Context(element), Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Unused))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", field).GetValue(wizard);
				patterns.SelectedNode = Find(patterns.Nodes, "Observer");
				object grid = ((PropertyGrid)((Panel)wizard.GetType().GetField("pnlPatternProperties", field).GetValue(wizard)).Controls[0]).SelectedObject;
				TypeDescriptor.GetProperties(grid)["Subject"].SetValue(grid, subject);
				TypeDescriptor.GetProperties(grid)["Observer"].SetValue(grid, observer);
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
				return ((RichTextBox)wizard.GetType().GetField("rtbxErrors", field).GetValue(wizard)).Text;
			}
		}

		private string[] CompileErrors()
		{
			return Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Zoo", Directory.GetFiles(m_folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		/// <summary>
		/// Observer with the subject named as an interface the package holds cannot make its subject
		/// class: its message is shown and nothing of it stays (no observer interface, its file or its
		/// node); applied again with a free subject name, the observer takes the name typed.
		/// </summary>
		[Fact]
		public void A_pattern_refused_at_a_later_step_leaves_nothing_and_shows_its_message()
		{
			File.WriteAllText(Path.Combine(m_folder, "IAnimal.cs"), "namespace Zoo\n{\n    public interface IAnimal\n    {\n    }\n}\n");
			string project = HostSession.OpenProject(m_folder).getName();
			Assert.Equal("$create_by_pattern: disabled", HostSession.Run("$create_by_pattern", project + ".Zoo"));

			Assert.Contains("Could not create the Class.", ApplyObserver(project + ".Zoo", "IAnimal", "IBird"));

			Assert.Equal(new[] { "IAnimal.cs" }, Directory.GetFiles(m_folder, "*.cs").Select(Path.GetFileName));
			Assert.Null(ModelAccess.getInstance().FindByName(project + ".Zoo.IBird"));
			foreach (ReferenceCollection diagram in ModelAccess.getInstance().Diagrams)
				Assert.DoesNotContain(diagram.AllReferences.Cast<Reference>(), r => !r.isDeleted() && r.getEntity().getName() == "IBird");
			Assert.Empty(CompileErrors());

			Assert.Equal("", ApplyObserver(project + ".Zoo", "Zebra", "IBird"));
			Assert.NotNull(ModelAccess.getInstance().FindByName(project + ".Zoo.IBird"));
			Assert.Contains("public void Attach(Zoo.IBird observer)", File.ReadAllText(Path.Combine(m_folder, "Zebra.cs")));
			Assert.Contains("public interface IBird", File.ReadAllText(Path.Combine(m_folder, "IBird.cs")));
			Assert.Empty(CompileErrors());
		}

		/// <summary>
		/// HTML documentation of a VB.NET project, generated from behind the licence check (the command
		/// the menu action runs once the dialog is closed): each member's ''' summary is kept in the
		/// model and shown on its class page, as a C# member's /// one is.
		/// </summary>
		[Fact]
		public void VbNet_doc_comments_reach_the_model_and_the_documentation_pages()
		{
			File.WriteAllText(Path.Combine(m_folder, "Zoo.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Animal.vb"), "Namespace Zoo\n    ''' <summary>An animal of the zoo.</summary>\n    Public Class Animal\n"
				+ "        ''' <summary>Its names.</summary>\n        Public Name, Nickname As String\n"
				+ "        ''' <summary>Makes it\n        ''' speak.</summary>\n        ''' <returns>What it says.</returns>\n        Public Function Speak() As String\n            Return Name\n        End Function\n\n"
				+ "        ' Not documentation.\n        Public Sub Walk()\n        End Sub\n    End Class\nEnd Namespace\n");
			Entity project = HostSession.OpenProject(m_folder);
			Assert.Equal("$generate_documentation: disabled", HostSession.Run("$generate_documentation", project.getName()));

			string output = Path.Combine(m_folder, "doc");
			GenDocOptioner optioner = new GenDocOptioner(project);
			GenDocOptioner.SetOutputFolder(output);
			optioner.GenerationScope = GenDocOptioner.SCOPE_ALL;
			optioner.XSLTransformation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "uml.xsl");
			optioner.CSSPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "stylesheet.css");
			optioner.LaunchViewer = false;
			new GenDocDialog.DocCommand(optioner, new GenDocTracer()).execute();
			HostSession.CloseProject();

			string page = File.ReadAllText(Path.Combine(output, "Zoo", "Animal.html")), model = File.ReadAllText(Path.Combine(m_folder, ModelAccess.ModelFileName));
			foreach (string documented in new[] { "An animal of the zoo.", "Name</b>\\s*<br\\s*/>Its names.", "Nickname</b>\\s*<br\\s*/>Its names.", "Speak</b>\\s*<br\\s*/>Makes it\\s+speak." })
				Assert.Matches(documented, page);
			Assert.Contains("An animal of the zoo.", model);
			Assert.DoesNotContain("Not documentation.", page + model);
		}

		internal static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text == text)
					return node;
				TreeNode found = Find(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
