using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// The Association pattern applied from a class to itself on a class diagram of the user's own C#
	/// project, behind the licence check.
	/// </summary>
	[Collection("Start")]
	public class SelfAssociationTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Quay" + Guid.NewGuid().ToString("N"));

		public SelfAssociationTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// The class gets a field of its own type and an association link to itself, in the model and
		/// the source, which compiles; one undo takes both back.
		/// </summary>
		[Fact]
		public void Association_from_a_class_to_itself_makes_the_field_and_the_link()
		{
			string source = "namespace Quay.Ops\n{\n    public class Yard\n    {\n    }\n}\n";
			File.WriteAllText(Path.Combine(m_folder, "Yard.cs"), source);
			Entity project = HostSession.OpenProject(m_folder);
			ReferenceCollection diagram = project.createChildReferenceCollection("Class Diagram", null);
			Entity yard = (Entity)ModelAccess.getInstance().FindByName(project.getName() + ".Quay.Ops.Yard");
			diagram.addReference(yard, null);
			string shown = project.getName() + "." + diagram.getName() + ".Yard";
			Assert.Equal("$link_by_pattern: disabled", HostSession.Run("$link_by_pattern", shown, shown));

			System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			ReferenceCollection on;
			Element subject = HostSession.Subject(shown, out on);
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(HostSession.Context(ActionsAccess.ActionRegistry.GetAction("$link_by_pattern"), subject, diagram, subject),
				Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Link))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", field).GetValue(wizard);
				patterns.SelectedNode = PatternUndoTests.Find(patterns.Nodes, "Association");
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
				Assert.Equal("", ((RichTextBox)wizard.GetType().GetField("rtbxErrors", field).GetValue(wizard)).Text);
			}

			Assert.Equal(new[] { "yard" }, Children(yard, "Attribute").Select(f => f.getPropertyValue("$name")));
			Link link = (Link)Children(yard, "Association Link").Single();
			Assert.Same(yard, link.Source);
			Assert.Same(yard, link.Destination);
			Assert.Equal("yard", link.getPropertyValue("@supplierRole"));
			Assert.Matches(@"private\s+(Quay\.Ops\.)?Yard\s+yard\s*;", File.ReadAllText(Path.Combine(m_folder, "Yard.cs")));
			Assert.Empty(Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Quay", new[] { Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(Path.Combine(m_folder, "Yard.cs"))) },
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error));

			((Elrevia.Together.InternalAPI.Undo.IUndoService)Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(Elrevia.Together.InternalAPI.Undo.IUndoService))).Undo();

			Assert.Empty(Children(yard, "Attribute"));
			Assert.Empty(Children(yard, "Association Link"));
			Assert.Equal(source, File.ReadAllText(Path.Combine(m_folder, "Yard.cs")));
		}

		private static Entity[] Children(Entity parent, string metaclass)
		{
			var found = new System.Collections.Generic.List<Entity>();
			for (EntityEnumeration children = parent.childEntities(); children.hasMoreElements();)
			{
				Entity e = children.next();
				if (e.getUniqueName().getMetaclass() == metaclass && !e.isDeleted())
					found.Add(e);
			}
			return found.ToArray();
		}
	}
}
