/*
 * Exercises the VB.NET side of the started host: projects opened from folders with a .vbproj,
 * property performers that edit VB source, create actions, renames and deletes, and making and
 * drawing modules. The constructor starts the session and creates a vbnet project in the temp
 * path, which tests that need no source use. OpenVbProject writes a folder with a project file and
 * Module1.vb, opens it, and records the folder so Dispose can close and delete it. Source and
 * Errors read the written files back and compile them with the VB.NET compiler. Reopen rebuilds
 * the model from the sources alone.
 */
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
		/// <summary>
		/// Null until OpenVbProject runs, which tells Dispose whether there is a project on disk to
		/// clean up.
		/// </summary>
		private string m_folder;

		public VbNetTests()
		{
			Elrevia.Stubs.Host.HostSession.Start();
			m_project = ModelAccess.getInstance().CreateProject("Vb" + Guid.NewGuid().ToString("N"), "vbnet", System.IO.Path.GetTempPath());
		}

		public void Dispose()
		{
			// Tests that never opened a folder have nothing on disk to close or delete.
			if (m_folder == null)
				return;
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>A folder with a .vbproj and one source file, opened by the start as the IDE opens a solution.</summary>
		private Entity OpenVbProject(string source)
		{
			// Replaced on each call; Source, Errors and Reopen all read from this folder.
			m_folder = Path.Combine(Path.GetTempPath(), "vb-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Shop.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Module1.vb"), source);
			return HostSession.OpenProject(m_folder);
		}

		private Element Find(Entity project, string path)
		{
			// Joins the project's name and a dotted path, e.g. "Module1.Main" under project P
			// becomes "P.Module1.Main".
			return ModelAccess.getInstance().FindByName(project.getName() + "." + path);
		}

		[Fact]
		public void FolderWithVbprojOpensAsVbNetWithItsModuleInTheModel()
		{
			Entity project = OpenVbProject("Namespace Shop\n    Public Module Module1\n        Public Sub Main()\n        End Sub\n    End Module\nEnd Namespace\n");
			Assert.Equal("vbnet", project.Language);
			// Shop must have exactly one child, the module.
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
			// Each property set is written straight into Module1.vb, so the file is read back
			// after every change.
			timer.setPropertyValue("$withevents", "True");
			Assert.Contains("Public WithEvents Timer As", File.ReadAllText(file));
			// A fresh lookup checks that the value also comes back from the model, not only from
			// the source text.
			Assert.Equal("True", Find(project, "Basket.Timer").getPropertyValue("$withevents"));
			Find(project, "Basket.Add").setPropertyValue("$overloads", "True");
			Assert.Contains("    Overloads Sub Add()", File.ReadAllText(file));
			Element label = Find(project, "Basket.Label");
			label.setPropertyValue("$readwriteaccess", "writeonly");
			Assert.Contains("    Public WriteOnly Property Label()", File.ReadAllText(file));
			Assert.Equal("writeonly", label.getPropertyValue("$readwriteaccess"));
			// Turning WithEvents off must give back a plain field declaration.
			timer.setPropertyValue("$withevents", "False");
			Assert.Contains("    Public Timer As", File.ReadAllText(file));
		}

		private string Source(string file)
		{
			// Drops carriage returns so expected text written with \n matches whatever line
			// endings the writer used.
			return File.ReadAllText(Path.Combine(m_folder, file)).Replace("\r", "");
		}

		/// <summary>The errors of compiling the project's sources as VB.NET (its runtime embedded, as the VB.NET compiler does for a module).</summary>
		private string[] Errors()
		{
			// Parses every .vb file in the folder, including the files that create actions add.
			Microsoft.CodeAnalysis.SyntaxTree[] trees = Directory.GetFiles(m_folder, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))).ToArray();
			// References only the core library and the assembly of EditorBrowsableAttribute,
			// builds a library with the VB core runtime embedded, and keeps only the error
			// diagnostics as text. An empty array means the sources compile.
			return Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Shop", trees, new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
				new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true)).GetDiagnostics()
				.Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void PropertyMadeReadOnlyOrWriteOnlyKeepsOnlyTheAccessorItMayHave()
		{
			Entity project = OpenVbProject("Public Class Basket\n    Private m_size As Integer\n    Public Property Size As Integer\n        Get\n            Return m_size\n        End Get\n"
				+ "        Set(value As Integer)\n            m_size = value\n        End Set\n    End Property\nEnd Class\n");
			foreach (string access in new[] { "readonly", "writeonly", "read and write" })
			{
				// Each access is set from the previous one in turn: read and write to readonly,
				// readonly to writeonly, then back to read and write.
				Find(project, "Basket.Size").setPropertyValue("$readwriteaccess", access);
				Assert.Empty(Errors());
				// Opening the folder again reloads the project, and the chosen access must survive
				// that.
				project = HostSession.OpenProject(m_folder);
				Assert.Equal(access, Find(project, "Basket.Size").getPropertyValue("$readwriteaccess"));
			}
		}

		/// <summary>The next run of a new user: only the sources, no model kept.</summary>
		private Entity Reopen()
		{
			HostSession.CloseProject();
			// With the model file deleted, the sources are the only input, so every check after
			// Reopen is on what parsing them gives.
			File.Delete(Path.Combine(m_folder, ModelAccess.ModelFileName));
			return HostSession.OpenProject(m_folder);
		}

		[Fact]
		public void WhatTheCreateActionsMakeIsWrittenIntoTheVbSourcesAndReadBack()
		{
			Entity project = OpenVbProject("Public Module Module1\n    Public Sub Main()\n    End Sub\nEnd Module\n");
			// Pairs of action suffix and expected element path; a path with a dot names a member
			// made inside the element before the dot.
			string[] made = { "class", "Class1", "module", "Module2", "interface", "Interface1", "enum", "Enum1", "delegate", "Delegate1", "package", "Package1",
				"attribute", "Module1.Attribute1", "subroutine", "Module1.Operation1", "operation", "Module1.Operation2", "property", "Module1.Property1",
				"static_constructor", "Module1.Module1", "class", "Module1.Class1", "delegate_as_function", "Module1.Delegate1", "subroutine", "Interface1.Operation1" };
			for (int i = 0; i < made.Length; i += 2)
				Assert.Equal("$create_" + made[i] + ": done (" + project.getName() + "." + made[i + 1] + ")", HostSession.Run("$create_" + made[i], project.getName() + (made[i + 1].Contains(".") ? "." + made[i + 1].Split('.')[0] : "")));
			// Each top-level type gets its own file, named after it.
			Assert.Equal("Public Module Module2\nEnd Module\n", Source("Module2.vb"));
			Assert.Equal("Public Enum Enum1\n    EnumValue1\nEnd Enum\n", Source("Enum1.vb"));
			Assert.Equal("Namespace Package1\nEnd Namespace\n", Source("Package1.vb"));
			Assert.Equal("Public Interface Interface1\n    Sub Operation1()\nEnd Interface\n", Source("Interface1.vb"));
			// Members land in Module1.vb in creation order, and the static constructor is written
			// as Sub New().
			Assert.Equal("Public Module Module1\n    Public Sub Main()\n    End Sub\n    Public Attribute1 As Integer\n    Public Sub Operation1()\n    End Sub\n    Public Function Operation2() As Integer\n    End Function\n"
				+ "    Public Property Property1 As Integer\n        Get\n        End Get\n        Set(value As Integer)\n        End Set\n    End Property\n    Sub New()\n    End Sub\n    Public Class Class1\n    End Class\n    Public Delegate Function Delegate1() As Integer\nEnd Module\n", Source("Module1.vb"));
			Assert.Empty(Errors());
			project = Reopen();
			for (int i = 0; i < made.Length; i += 2)
				Assert.NotNull(Find(project, made[i + 1]));
			// After reparsing, the subroutine is marked as one, and the operation that
			// $create_operation wrote as a Function is not.
			Assert.Equal("True", Find(project, "Module1.Operation1").getPropertyValue("$issubroutine"));
			Assert.Null(Find(project, "Module1.Operation2").getPropertyValue("$issubroutine"));
		}

		[Fact]
		public void RenamePropertiesAndDeleteInTheModelReachTheVbSources()
		{
			// Property text shared by the source and the expected result, filled with the type
			// before and after the change.
			string size = "    WriteOnly Property Size As {0}\n        Set(value As {0})\n        End Set\n    End Property\n";
			Entity project = OpenVbProject("Public Class Basket\n    Public Count As Integer\n    Public Function Total(n As Integer) As Integer\n    End Function\n" + string.Format(size, "Integer") + "End Class\n\nPublic Class Crate\nEnd Class\n");
			Find(project, "Basket.Size").setPropertyValue("TypeName", "Long");
			Find(project, "Basket.Count").setPropertyValue("TypeName", "Long");
			Find(project, "Basket.Count").setPropertyValue("Visibility", "internal");
			Find(project, "Basket.Total").setPropertyValue("Params", "n As Long");
			Find(project, "Basket.Total").setPropertyValue("$issubroutine", "True");
			// Renaming the class and deleting Crate, together with the blank line before it, must
			// both reach the file.
			Find(project, "Basket").setPropertyValue("$name", "Cart");
			Find(project, "Crate").delete();
			// Visibility internal is written as Friend.
			Assert.Equal("Public Class Cart\n    Friend Count As Long\n    Public Sub Total(n As Long)\n    End Sub\n" + string.Format(size, "Long") + "End Class\n", Source("Module1.vb"));
			Assert.Empty(Errors());
			project = Reopen();
			Assert.Equal("Long", Find(project, "Cart.Count").getPropertyValue("TypeName"));
			Assert.Equal("True", Find(project, "Cart.Total").getPropertyValue("$issubroutine"));
			Assert.Null(Find(project, "Crate"));
		}

		[Fact]
		public void ModuleIsOfferedOnlyInVbNetDiagrams()
		{
			IAction create = ActionsAccess.ActionRegistry.GetAction("$create_module");
			Entity csharp = ModelAccess.getInstance().CreateProject("Cs" + Guid.NewGuid().ToString("N"), "csharp", Path.GetTempPath());
			foreach (string kind in new string[] { "Class Diagram", "Package Diagram" })
			{
				// IsOffered lives on the concrete ActionManager, hence the cast. For both diagram
				// kinds, the module action must not be offered on the C# project but must be
				// offered on the VB.NET m_project.
				Assert.False(((Elrevia.Together.Actions.ActionManager)ActionsAccess.ActionRegistry).IsOffered(create, new ActionContext(ActionUseArea.TREE_MODEL, csharp.createChildReferenceCollection(kind, null))));
				Assert.True(((Elrevia.Together.Actions.ActionManager)ActionsAccess.ActionRegistry).IsOffered(create, new ActionContext(ActionUseArea.TREE_MODEL, m_project.createChildReferenceCollection(kind, null))));
			}
		}

		[Fact]
		public void ModuleIsCreatedOnlyWithoutRootNamespaceAndDrawnAsAModule()
		{
			IAction create = ActionsAccess.ActionRegistry.GetAction("$create_module");
			ActionContext context = new ActionContext(ActionUseArea.TREE_MODEL, m_project);
			// With a root namespace set the action refuses; with it cleared to empty, Apply goes
			// through.
			m_project.setPropertyValue("rootNamespace", "Acme");
			Assert.False(create.CanApply(context));
			m_project.setPropertyValue("rootNamespace", "");
			Assert.True(create.Apply(context));
			// Apply hands back the new element as the $created parameter.
			Entity module = (Entity)context.GetParameter("$created");
			Assert.Equal("Module", module.getPropertyValue("$metaclass"));

			ReferenceCollection diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			// The module is put on a new class diagram so that its drawn element can be read.
			Reference shown = diagram.addReference(module, null);
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			IDiagramElement element = view.DiagramService.getDiagramElement(shown.getUniqueName().getID());
			Assert.Equal("ModuleTopShape", element.Shape.GetType().Name);
			// Reads two strings from the resources of the assembly that holds the shape type and
			// joins them with '|'.
			Assert.Equal("<<module>>|Fields", string.Join("|", new[] { "ModuleShape.ModuleMark", "ModuleShape.Fields" }.Select(Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.AssemblyResourceProvider(element.Shape.GetType().Assembly).GetString)));
			Rectangle box = element.Shape.DisplayBox;
			// Renders the diagram and samples the left edge of the module's box at half its
			// height, where the pixel must not be white.
			using (Bitmap png = ((DiagramView)view).render())
				Assert.NotEqual(Color.White.ToArgb(), png.GetPixel(box.X, box.Y + box.Height / 2).ToArgb());
		}

		[Fact]
		public void AttributePerformerRefusesWithEventsWithoutSourceAndKeepsItsName()
		{
			// A module and a field made in the model only, with no VB source behind them.
			Entity module = m_project.createChildEntity("Module", null);
			Entity field = module.createChildEntity("Attribute", null);
			field.setPropertyValue("$withevents", "True");
			Assert.Null(field.getPropertyValue("$withevents"));
			// WithEvents is neither stored nor allowed without source, yet a rename still applies.
			Assert.False(field.canSetPropertyValue("$withevents", "True"));
			field.setPropertyValue("$name", "count");
			Assert.Equal("count", field.getName());
		}
	}
}
