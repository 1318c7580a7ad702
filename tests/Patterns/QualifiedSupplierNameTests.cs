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
	/// Links by the Association pattern on a class diagram of the user's own C# project, applied
	/// behind the licence check: to a class of another namespace, to a nested class, and twice to the
	/// same class.
	/// </summary>
	[Collection("Start")]
	public class QualifiedSupplierNameTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Quay" + Guid.NewGuid().ToString("N"));

		public QualifiedSupplierNameTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
			File.WriteAllText(Path.Combine(m_folder, "Machine.cs"), "namespace Quay.Core\n{\n    public abstract class Machine\n    {\n        public class Part\n        {\n        }\n    }\n    public class Lock\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Yard.cs"), "namespace Quay.Ops\n{\n    public class Yard\n    {\n        public class Bay\n        {\n        }\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Gate.cs"), "namespace Quay.Ops\n{\n    public class Gate\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Shed.cs"), "public class Shed\n{\n}\n");
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private readonly Entity m_project;

		/// <summary>
		/// The field takes the supplier's qualified name as its type and its plain name, first letter
		/// lowered, as its name and the link's supplier role, escaped where it is a keyword; the sources compile.
		/// </summary>
		[Fact]
		public void Association_to_a_class_of_another_namespace_names_the_field_by_the_plain_name()
		{
			Entity yard = Link("Quay.Ops.Yard", "Quay.Core.Machine");

			Entity field = Children(yard, "Attribute").Single();
			Assert.Equal("machine", field.getPropertyValue("$name"));
			Assert.Equal("Quay.Core.Machine", field.getPropertyValue("TypeName"));
			Assert.Equal("machine", Children(yard, "Association Link").Single().getPropertyValue("@supplierRole"));
			Assert.Matches(@"private\s+Quay\.Core\.Machine\s+machine\s*;", File.ReadAllText(Path.Combine(m_folder, "Yard.cs")));
			Link("Quay.Ops.Gate", "Quay.Core.Lock");
			Assert.Matches(@"private\s+Quay\.Core\.Lock\s+@lock\s*;", File.ReadAllText(Path.Combine(m_folder, "Gate.cs")));
			Assert.Empty(CompileErrors());
		}

		/// <summary>
		/// A nested class as supplier keeps its enclosing class in the field's type: qualified by its
		/// namespace from another one (the global one too), by its enclosing class alone from its own;
		/// the field is named after the nested class and the sources compile.
		/// </summary>
		[Fact]
		public void Association_to_a_nested_class_types_the_field_by_its_enclosing_class()
		{
			Link("Shed", "Quay.Core.Machine.Part");
			Link("Quay.Ops.Gate", "Quay.Ops.Yard.Bay");

			Assert.Matches(@"private\s+Quay\.Core\.Machine\.Part\s+part\s*;", File.ReadAllText(Path.Combine(m_folder, "Shed.cs")));
			Assert.Matches(@"private\s+Yard\.Bay\s+bay\s*;", File.ReadAllText(Path.Combine(m_folder, "Gate.cs")));
			Assert.Empty(CompileErrors());
		}

		/// <summary>
		/// The second link from a class to the same class gets a field of its own name, and its supplier
		/// role is that name.
		/// </summary>
		[Fact]
		public void A_second_association_to_the_same_class_takes_the_field_name_as_its_supplier_role()
		{
			Entity gate = Link("Quay.Ops.Gate", "Quay.Ops.Yard");
			Link("Quay.Ops.Gate", "Quay.Ops.Yard");

			Assert.Equal(new[] { "yard", "yard1" }, Children(gate, "Attribute").Select(f => f.getPropertyValue("$name")).OrderBy(n => n));
			Assert.Equal(new[] { "yard", "yard1" }, Children(gate, "Association Link").Select(l => l.getPropertyValue("@supplierRole")).OrderBy(n => n));
			Assert.Empty(CompileErrors());
		}

		/// <summary>Applies Association from the client to the supplier (names under the project) on a class diagram showing both, as the pattern wizard does; gives the client.</summary>
		private Entity Link(string client, string supplier)
		{
			ReferenceCollection diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			Entity from = (Entity)ModelAccess.getInstance().FindByName(m_project.getName() + "." + client);
			diagram.addReference(from, null);
			diagram.addReference((Entity)ModelAccess.getInstance().FindByName(m_project.getName() + "." + supplier), null);
			string shown = m_project.getName() + "." + diagram.getName() + ".";
			Assert.Equal("$link_by_pattern: disabled", HostSession.Run("$link_by_pattern", shown + client.Split('.').Last(), shown + supplier.Split('.').Last()));

			ReferenceCollection on;
			Element source = HostSession.Subject(shown + client.Split('.').Last(), out on), destination = HostSession.Subject(shown + supplier.Split('.').Last(), out on);
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(HostSession.Context(ActionsAccess.ActionRegistry.GetAction("$link_by_pattern"), source, diagram, destination),
				Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Link))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wizard);
				patterns.SelectedNode = PatternUndoTests.Find(patterns.Nodes, "Association");
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
			}
			return from;
		}

		private string[] CompileErrors()
		{
			return Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Quay", Directory.GetFiles(m_folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		private static Entity[] Children(Entity parent, string metaclass)
		{
			var found = new System.Collections.Generic.List<Entity>();
			for (EntityEnumeration children = parent.childEntities(); children.hasMoreElements();)
			{
				Entity e = children.next();
				if (e.getUniqueName().getMetaclass() == metaclass)
					found.Add(e);
			}
			return found.ToArray();
		}
	}
}
