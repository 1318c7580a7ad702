using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>The VB.NET module's elements and performers in a VB.NET project of the started program.</summary>
	[Collection("Start")]
	public class VbNetTests : IDisposable
	{
		private readonly Entity m_project;
		private string m_folder;

		public VbNetTests()
		{
			Elrevia.Stubs.Host.HostSession.Start();
			m_project = ModelAccess.getInstance().CreateProject("Vb" + Guid.NewGuid().ToString("N"), "vbnet", System.IO.Path.GetTempPath());
		}

		public void Dispose()
		{
			if (m_folder == null)
				return;
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>A folder with a .vbproj and one source file, opened by the start as the IDE opens a solution.</summary>
		private Entity OpenVbProject(string source)
		{
			m_folder = Path.Combine(Path.GetTempPath(), "vb-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Shop.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Module1.vb"), source);
			return HostSession.OpenProject(m_folder);
		}

		private Element Find(Entity project, string path)
		{
			return ModelAccess.getInstance().FindByName(project.getName() + "." + path);
		}

		[Fact]
		public void FolderWithVbprojOpensAsVbNetWithItsModuleInTheModel()
		{
			Entity project = OpenVbProject("Namespace Shop\n    Public Module Module1\n        Public Sub Main()\n        End Sub\n    End Module\nEnd Namespace\n");
			Assert.Equal("vbnet", project.Language);
			EntityEnumeration children = ((Entity)Find(project, "Shop")).children();
			Entity module = children.next();
			Assert.False(children.hasMoreElements());
			Assert.Equal("Module", module.getPropertyValue("$metaclass"));
			Assert.Equal("Module1", module.getName());
			Assert.Equal("Operation", Find(project, "Shop.Module1.Main").getPropertyValue("$metaclass"));
		}

		[Fact]
		public void PropertyPerformersWriteModifiersIntoTheSource()
		{
			Entity project = OpenVbProject("Public Class Basket\n    Public Timer As System.Timers.Timer\n    Sub Add()\n    End Sub\n"
				+ "    Public ReadOnly Property Label() As String\n        Get\n            Return \"\"\n        End Get\n    End Property\nEnd Class\n");
			string file = Path.Combine(m_folder, "Module1.vb");
			Element timer = Find(project, "Basket.Timer");
			timer.setPropertyValue("$withevents", "True");
			Assert.Contains("Public WithEvents Timer As", File.ReadAllText(file));
			Assert.Equal("True", Find(project, "Basket.Timer").getPropertyValue("$withevents"));
			Find(project, "Basket.Add").setPropertyValue("$overloads", "True");
			Assert.Contains("    Overloads Sub Add()", File.ReadAllText(file));
			Element label = Find(project, "Basket.Label");
			label.setPropertyValue("$readwriteaccess", "writeonly");
			Assert.Contains("    Public WriteOnly Property Label()", File.ReadAllText(file));
			Assert.Equal("writeonly", label.getPropertyValue("$readwriteaccess"));
			timer.setPropertyValue("$withevents", "False");
			Assert.Contains("    Public Timer As", File.ReadAllText(file));
		}

		/// <summary>The errors of compiling the project's source as VB.NET.</summary>
		private string[] Errors()
		{
			Microsoft.CodeAnalysis.SyntaxTree tree = Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(Path.Combine(m_folder, "Module1.vb")));
			return Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Shop", new[] { tree }, new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) },
				new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary)).GetDiagnostics()
				.Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void PropertyMadeReadOnlyOrWriteOnlyKeepsOnlyTheAccessorItMayHave()
		{
			Entity project = OpenVbProject("Public Class Basket\n    Private m_size As Integer\n    Public Property Size As Integer\n        Get\n            Return m_size\n        End Get\n"
				+ "        Set(value As Integer)\n            m_size = value\n        End Set\n    End Property\nEnd Class\n");
			foreach (string access in new[] { "readonly", "writeonly", "read and write" })
			{
				Find(project, "Basket.Size").setPropertyValue("$readwriteaccess", access);
				Assert.Empty(Errors());
				project = HostSession.OpenProject(m_folder);
				Assert.Equal(access, Find(project, "Basket.Size").getPropertyValue("$readwriteaccess"));
			}
		}

		[Fact]
		public void ModuleIsOfferedOnlyInVbNetDiagrams()
		{
			IAction create = ActionsAccess.ActionRegistry.GetAction("$create_module");
			Entity csharp = ModelAccess.getInstance().CreateProject("Cs" + Guid.NewGuid().ToString("N"), "csharp", Path.GetTempPath());
			foreach (string kind in new string[] { "Class Diagram", "Package Diagram" })
			{
				Assert.False(((Elrevia.Together.Actions.ActionManager)ActionsAccess.ActionRegistry).IsOffered(create, new ActionContext(ActionUseArea.TREE_MODEL, csharp.createChildReferenceCollection(kind, null))));
				Assert.True(((Elrevia.Together.Actions.ActionManager)ActionsAccess.ActionRegistry).IsOffered(create, new ActionContext(ActionUseArea.TREE_MODEL, m_project.createChildReferenceCollection(kind, null))));
			}
		}

		[Fact]
		public void ModuleIsCreatedOnlyWithoutRootNamespaceAndDrawnAsAModule()
		{
			IAction create = ActionsAccess.ActionRegistry.GetAction("$create_module");
			ActionContext context = new ActionContext(ActionUseArea.TREE_MODEL, m_project);
			m_project.setPropertyValue("rootNamespace", "Acme");
			Assert.False(create.CanApply(context));
			m_project.setPropertyValue("rootNamespace", "");
			Assert.True(create.Apply(context));
			Entity module = (Entity)context.GetParameter("$created");
			Assert.Equal("Module", module.getPropertyValue("$metaclass"));

			ReferenceCollection diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			Reference shown = diagram.addReference(module, null);
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			IDiagramElement element = view.DiagramService.getDiagramElement(shown.getUniqueName().getID());
			Assert.Equal("ModuleTopShape", element.Shape.GetType().Name);
			Rectangle box = element.Shape.DisplayBox;
			using (Bitmap png = ((DiagramView)view).render())
				Assert.NotEqual(Color.White.ToArgb(), png.GetPixel(box.X, box.Y + box.Height / 2).ToArgb());
		}

		[Fact]
		public void AttributePerformerRefusesWithEventsWithoutSourceAndKeepsItsName()
		{
			Entity module = m_project.createChildEntity("Module", null);
			Entity field = module.createChildEntity("Attribute", null);
			field.setPropertyValue("$withevents", "True");
			Assert.Null(field.getPropertyValue("$withevents"));
			Assert.False(field.canSetPropertyValue("$withevents", "True"));
			field.setPropertyValue("$name", "count");
			Assert.Equal("count", field.getName());
		}
	}
}
