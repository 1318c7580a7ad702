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
	/// A link by the Association pattern from a class to a class of another namespace, drawn on a
	/// diagram of the user's own C# project and applied behind the licence check.
	/// </summary>
	[Collection("Start")]
	public class QualifiedSupplierNameTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Quay" + Guid.NewGuid().ToString("N"));

		public QualifiedSupplierNameTests()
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
		/// The field takes the supplier's qualified name as its type and its plain name, first letter
		/// lowered, as its name and the link's supplier role; the sources compile.
		/// </summary>
		[Fact]
		public void Association_to_a_class_of_another_namespace_names_the_field_by_the_plain_name()
		{
			File.WriteAllText(Path.Combine(m_folder, "Machine.cs"), "namespace Quay.Core\n{\n    public abstract class Machine\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Yard.cs"), "namespace Quay.Ops\n{\n    public class Yard\n    {\n    }\n}\n");
			Entity project = HostSession.OpenProject(m_folder);
			ReferenceCollection diagram = project.createChildReferenceCollection("Class Diagram", null);
			Entity yard = (Entity)ModelAccess.getInstance().FindByName(project.getName() + ".Quay.Ops.Yard");
			diagram.addReference(yard, null);
			diagram.addReference((Entity)ModelAccess.getInstance().FindByName(project.getName() + ".Quay.Core.Machine"), null);
			string shown = project.getName() + "." + diagram.getName() + ".";
			Assert.Equal("$link_by_pattern: disabled", HostSession.Run("$link_by_pattern", shown + "Yard", shown + "Machine"));

			ReferenceCollection on;
			Element from = HostSession.Subject(shown + "Yard", out on), to = HostSession.Subject(shown + "Machine", out on);
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(HostSession.Context(ActionsAccess.ActionRegistry.GetAction("$link_by_pattern"), from, diagram, to),
				Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Link))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wizard);
				patterns.SelectedNode = PatternUndoTests.Find(patterns.Nodes, "Association");
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
			}

			Entity field = Child(yard, "Attribute");
			Assert.Equal("machine", field.getPropertyValue("$name"));
			Assert.Equal("Quay.Core.Machine", field.getPropertyValue("TypeName"));
			Link link = (Link)Child(yard, "Association Link");
			Assert.Equal("machine", link.getPropertyValue("@supplierRole"));
			Assert.Matches(@"private\s+Quay\.Core\.Machine\s+machine\s*;", File.ReadAllText(Path.Combine(m_folder, "Yard.cs")));
			Assert.Empty(Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Quay", Directory.GetFiles(m_folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error));
		}

		private static Entity Child(Entity parent, string metaclass)
		{
			for (EntityEnumeration children = parent.childEntities(); children.hasMoreElements();)
			{
				Entity e = children.next();
				if (e.getUniqueName().getMetaclass() == metaclass)
					return e;
			}
			return null;
		}
	}
}
