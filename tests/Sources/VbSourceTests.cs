/*
 * Checks that model changes to a VB.NET project reach its .vb files, that the files still compile,
 * and that a later open reads the changes back. The constructor writes a temporary folder with an
 * empty project file and three .vb files, then starts the host and opens the folder. Each test
 * changes the model or a source file, compares the file text, and compiles every .vb file through
 * Errors. It then calls Restart, which closes and reopens the project; with keepModel false the
 * model file is deleted first, so what is read back must come from the sources alone. Find, Draw
 * and Links build names from m_project, so they always resolve under the project opened last.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// What the model makes of a VB.NET project (inheritance, renames, delegates) reaches its .vb
	/// files, the project still compiles with the VB.NET compiler, and the next start reads it back.
	/// </summary>
	[Collection("Start")]
	public class VbSourceTests : IDisposable
	{
		/// <summary>
		/// A fresh folder for each test instance, named with a Guid in "N" form (32 hex digits, no
		/// hyphens), so no two tests share files.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "vbsource-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Replaced on every Restart; Name, Find and Draw all read the current project's name from
		/// it.
		/// </summary>
		private Entity m_project;

		public VbSourceTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Shop.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Program.vb"), "Namespace Shop\n    Public Module Program\n        Public Sub Main()\n        End Sub\n    End Module\nEnd Namespace\n");
			// Crate refers to Basket only through a field type. The inheritance test later adds
			// Inherits and Implements lines here by editing the file, and the rename test
			// overwrites this file entirely.
			File.WriteAllText(Path.Combine(m_folder, "Basket.vb"), "Namespace Shop\n    Public Class Basket\n    End Class\n\n    Public Class Crate\n        Public Holder As Basket\n    End Class\nEnd Namespace\n");
			// The same constant is the expected text once every link is deleted, so that check
			// compares byte for byte.
			File.WriteAllText(Path.Combine(m_folder, "Shapes.vb"), Shapes);
			HostSession.Start();
			// The host must be started before a project can be opened; every helper below depends
			// on m_project being set here.
			m_project = HostSession.OpenProject(m_folder);
		}

		private const string Shapes = "Namespace Shop\n    Public Class Shape\n    End Class\n\n    Public Class Base\n    End Class\n\n    Public Interface IShape\n    End Interface\n\n    Public Interface IBig\n    End Interface\nEnd Namespace\n";

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private string Name { get { return m_project.getName(); } }

		private Entity Find(string path)
		{
			// The cast with "as" gives null if the named element is not an Entity, so a wrong path
			// shows up as a null reference in the caller.
			return ModelAccess.getInstance().FindByName(Name + ".Shop." + path) as Entity;
		}

		private string Source(string file)
		{
			// Carriage returns are stripped so the expected texts, written with "\n" only, match
			// whichever line ending the writer uses.
			return File.ReadAllText(Path.Combine(m_folder, file)).Replace("\r", "");
		}

		/// <summary>The next start, with the model kept in the folder or, as for a new user, without it.</summary>
		private void Restart(bool keepModel)
		{
			HostSession.CloseProject();
			if (!keepModel)
				File.Delete(Path.Combine(m_folder, ModelAccess.ModelFileName));
			m_project = HostSession.OpenProject(m_folder);
		}

		/// <summary>The errors of compiling the project's sources as VB.NET (its runtime embedded, as the VB.NET compiler does for a module).</summary>
		private string[] Errors()
		{
			// Every .vb file in the folder is parsed, including any file the model has added.
			Microsoft.CodeAnalysis.SyntaxTree[] trees = Directory.GetFiles(m_folder, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))).ToArray();
			// References are the core library (through object) and the assembly of
			// EditorBrowsableAttribute; the VB core runtime is embedded so no separate VB runtime
			// assembly is needed. Only Error diagnostics are kept, so warnings never fail a test
			// and an empty array means the sources compile.
			return Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Shop", trees, new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
				new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true)).GetDiagnostics()
				.Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		/// <summary>The links of the kind that lead from the type, by the names of the types they lead to.</summary>
		private string Links(string type, string metaclass)
		{
			// Keeps only child Links whose metaclass matches, then joins their destinations' names
			// in sorted order. For Shape's two implementation links to IShape and IBig this gives
			// "IBig, IShape"; with no matching link the result is "".
			return string.Join(", ", Find(type).getChildEntities().Cast<Element>().OfType<Link>().Where(l => l.getUniqueName().getMetaclass() == metaclass).Select(l => l.Destination.getName()).OrderBy(n => n));
		}

		private string Draw(string from, string to)
		{
			// The result is the action name followed by ": done" or ": disabled", which the tests
			// compare as whole strings.
			return HostSession.Run("$create_generalization_link", Name + ".Shop." + from, Name + ".Shop." + to);
		}

		[Fact]
		public void Inheritance_drawn_or_written_in_a_VB_project_stands_in_its_Inherits_and_Implements()
		{
			// All six types are placed on a class diagram in package Shop before any link is drawn
			// between them.
			ReferenceCollection diagram = ((Entity)ModelAccess.getInstance().FindByName(Name + ".Shop")).createChildReferenceCollection("Class Diagram", null);
			foreach (string type in new[] { "Shape", "Base", "IShape", "IBig", "Basket", "Crate" })
				diagram.addReference(Find(type), null);
			Assert.Equal("$create_generalization_link: done", Draw("Shape", "Base"));
			Assert.Equal("$create_generalization_link: done", Draw("Shape", "IShape"));
			// IBig is an interface, so its link to IShape ends up as an Inherits line inside the
			// interface.
			Assert.Equal("$create_generalization_link: done", Draw("IBig", "IShape"));
			// This is the reverse of the link just drawn from IBig to IShape, and it is expected
			// to be refused.
			Assert.Equal("$create_generalization_link: disabled", Draw("IShape", "IBig"));
			// Shape already has Base as its base class, so a second generalization from Shape is
			// expected to be refused.
			Assert.Equal("$create_generalization_link: disabled", Draw("Shape", "Basket"));
			// This implementation link is made directly as a child entity, using a template that
			// carries its Source and Destination, rather than through the drawing action.
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			template.setObjectPropertyValue("Source", Find("Shape"));
			template.setObjectPropertyValue("Destination", Find("IBig"));
			Assert.NotNull(Find("Shape").createChildEntity("Implementation Link", template));
			// Inherits comes before Implements, and both interfaces share one Implements clause in
			// the order the links were made: IShape, then IBig.
			Assert.Equal("Namespace Shop\n    Public Class Shape\n        Inherits Base\n        Implements IShape, IBig\n    End Class\n\n    Public Class Base\n    End Class\n\n    Public Interface IShape\n    End Interface\n\n"
				+ "    Public Interface IBig\n        Inherits IShape\n    End Interface\nEnd Namespace\n", Source("Shapes.vb"));
			// These links are added by editing the text rather than through the model, so the
			// checks after restart also cover inheritance written by hand.
			File.WriteAllText(Path.Combine(m_folder, "Basket.vb"), Source("Basket.vb").Replace("Class Basket\n", "Class Basket\n        Implements IShape\n").Replace("Class Crate\n", "Class Crate\n        Inherits Basket\n"));
			Assert.Empty(Errors());
			// The first pass restarts with the stored model, the second without it; both must
			// yield the same five link sets.
			foreach (bool keepModel in new[] { true, false })
			{
				Restart(keepModel);
				Assert.Equal("Base", Links("Shape", "Generalization Link"));
				Assert.Equal("IBig, IShape", Links("Shape", "Implementation Link"));
				Assert.Equal("IShape", Links("IBig", "Generalization Link"));
				Assert.Equal("IShape", Links("Basket", "Implementation Link"));
				Assert.Equal("Basket", Links("Crate", "Generalization Link"));
			}
			foreach (string type in new[] { "Shape", "IBig" })
				foreach (Link link in Find(type).getChildEntities().Cast<Element>().OfType<Link>().ToArray())
					link.delete();
			Assert.Equal(Shapes, Source("Shapes.vb"));
			Assert.Empty(Errors());
			Restart(false);
			// The three sets joined give "" only when none of these links came back from the
			// sources.
			Assert.Equal("", Links("Shape", "Generalization Link") + Links("Shape", "Implementation Link") + Links("IBig", "Generalization Link"));
		}

		[Fact]
		public void A_VB_type_renamed_is_renamed_wherever_the_sources_name_it()
		{
			// Basket is named here as an import alias target, in Inherits, as a field type, as a
			// qualified generic argument, and in lower case in the Dim line, which VB accepts
			// because it is case-insensitive. The alias name Bag must not change.
			File.WriteAllText(Path.Combine(m_folder, "Basket.vb"), "Imports Bag = Shop.Basket\n\nNamespace Shop\n    Public Class Basket\n    End Class\n\n    Public Class Crate\n        Inherits Basket\n        Public Holder As Basket\n"
				+ "        Public Bags As New System.Collections.Generic.List(Of Shop.Basket)\n        Public Function Fill() As Bag\n            Dim b As basket = New Basket()\n            Return b\n        End Function\n    End Class\nEnd Namespace\n");
			// The restart with the model kept makes the project read the rewritten file before the
			// rename.
			Restart(true);
			Find("Basket").setPropertyValue("$name", "Cart");
			// Every reference is renamed, including the lower-case "basket", while the alias Bag
			// and its use as Fill's return type stay as they were.
			Assert.Equal("Imports Bag = Shop.Cart\n\nNamespace Shop\n    Public Class Cart\n    End Class\n\n    Public Class Crate\n        Inherits Cart\n        Public Holder As Cart\n"
				+ "        Public Bags As New System.Collections.Generic.List(Of Shop.Cart)\n        Public Function Fill() As Bag\n            Dim b As Cart = New Cart()\n            Return b\n        End Function\n    End Class\nEnd Namespace\n", Source("Basket.vb"));
			Assert.Empty(Errors());
			Restart(false);
			// With the model deleted, Crate's base class is read from the renamed Inherits line.
			Assert.Equal("Cart", Links("Crate", "Generalization Link"));
		}

		[Fact]
		public void A_VB_delegate_reads_back_whether_it_is_a_Sub_its_type_and_its_parameters()
		{
			// The action creates Delegate1 inside the Program module and reports its qualified
			// name.
			Assert.Equal("$create_delegate_as_function: done (" + Name + ".Shop.Program.Delegate1)", HostSession.Run("$create_delegate_as_function", Name + ".Shop.Program"));
			Find("Program.Delegate1").setPropertyValue("Params", "s As String");
			Find("Program.Delegate1").setPropertyValue("TypeName", "String");
			Assert.Contains("        Public Delegate Function Delegate1(s As String) As String\n", Source("Program.vb"));
			Assert.Empty(Errors());
			// On the null pass the delegate stays a Function and $issubroutine is expected to read
			// back unset. On the "True" pass it is first turned into a Sub.
			foreach (string sub in new[] { null, "True" })
			{
				if (sub != null)
					Find("Program.Delegate1").setPropertyValue("$issubroutine", sub);
				foreach (bool keepModel in new[] { true, false })
				{
					Restart(keepModel);
					Entity read = Find("Program.Delegate1");
					Assert.Equal(sub, read.getPropertyValue("$issubroutine"));
					// A Sub delegate reads back with TypeName "Void", while its parameter text is
					// unchanged.
					Assert.Equal(sub == null ? "String" : "Void", read.getPropertyValue("TypeName"));
					Assert.Equal("s As String", read.getPropertyValue("Params"));
				}
			}
			// After the Sub pass, the declaration has no As clause.
			Assert.Contains("        Public Delegate Sub Delegate1(s As String)\n", Source("Program.vb"));
			Assert.Empty(Errors());
		}
	}
}
