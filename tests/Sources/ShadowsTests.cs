/*
 * Sets the New and Override properties on members of a small C# project and a small VB.NET
 * project, and deletes an Implements link, each through the model. After each change the tests
 * read the changed source text back from disk and check for a substring. They then compile the
 * folder with Roslyn and expect no error diagnostics. The constructor writes both temporary
 * folders, starts the host session and opens the VB.NET folder; a test that needs the C# project
 * opens it itself, which replaces m_project. Dispose closes the project before it deletes both
 * folders.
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
	/// New (C# new, VB.NET Shadows) and Override set on members of a user's own C# and VB.NET projects opened by the start, and
	/// an interface taken out of a VB.NET class's Implements, written as the compiler takes them.
	/// </summary>
	[Collection("Start")]
	public class ShadowsTests : IDisposable
	{
		/// <summary>
		/// A fresh GUID in "N" form (32 hex digits, no dashes) gives each test instance folders of
		/// its own, so xUnit's per-test instances never share files.
		/// </summary>
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "shadows-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "shadows-vb-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Find resolves names against this project; it is reassigned when a test opens the C#
		/// folder.
		/// </summary>
		private Entity m_project;

		public ShadowsTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// Dog declares Run as new virtual and Eat with no modifier, so Eat hides Animal.Eat;
			// C# reports that only as a warning, and the tests add or change modifiers on these
			// two members.
			File.WriteAllText(Path.Combine(m_cs, "Zoo.cs"), "namespace Zoo\n{\n    public class Animal\n    {\n        public virtual void Run()\n        {\n        }\n\n        public void Eat()\n        {\n        }\n    }\n\n"
				+ "    public class Dog : Animal\n    {\n        public new virtual void Run()\n        {\n        }\n\n        public void Eat()\n        {\n        }\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Farm.vbproj"), "<Project />");
			// Cow shadows Run, leaves Eat plain and implements IFeed.Feed through an Implements
			// clause; the last test removes that clause.
			File.WriteAllText(Path.Combine(m_vb, "Farm.vb"), "Namespace Farm\n    Public Class Animal\n        Public Overridable Sub Run()\n        End Sub\n\n        Public Sub Eat()\n        End Sub\n    End Class\n\n"
				+ "    Public Interface IFeed\n        Sub Feed(grams As Integer)\n    End Interface\n\n    Public Class Cow\n        Inherits Animal\n        Implements IFeed\n\n"
				+ "        Public Shadows Sub Run()\n        End Sub\n\n        Public Sub Eat()\n        End Sub\n\n        Public Sub Feed(grams As Integer) Implements IFeed.Feed\n        End Sub\n    End Class\nEnd Namespace\n");
			// Start runs before OpenProject.
			HostSession.Start();
			m_project = HostSession.OpenProject(m_vb);
		}

		public void Dispose()
		{
			// The project is closed before its folders are deleted; the true argument makes Delete
			// remove their contents too.
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		private Entity Find(string path)
		{
			// Model names are dotted paths that begin with the project's name: with a project
			// named P, "Farm.Cow.Eat" becomes "P.Farm.Cow.Eat". A lookup that finds nothing casts
			// to null.
			return (Entity)ModelAccess.getInstance().FindByName(m_project.getName() + "." + path);
		}

		private static string Source(string folder)
		{
			// Joins every .cs and .vb file of the folder in GetFiles order and strips carriage
			// returns, so expected text written with "\n" matches whatever line endings were
			// written.
			return string.Concat(Directory.GetFiles(folder).Where(f => f.EndsWith(".cs") || f.EndsWith(".vb")).Select(File.ReadAllText)).Replace("\r", "");
		}

		/// <summary>The errors of compiling the folder's C# or VB.NET sources (its runtime embedded) as a library.</summary>
		private static string[] Errors(string folder)
		{
			// The language is chosen by whether any .vb file exists. The .vbproj in m_vb is parsed
			// by neither branch.
			bool vb = Directory.GetFiles(folder, "*.vb").Length > 0;
			// The VB.NET compilation embeds the VB core runtime, so it needs only the assemblies
			// of object and EditorBrowsableAttribute. The C# compilation references object's
			// assembly alone.
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Farm", Directory.GetFiles(folder, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Zoo", Directory.GetFiles(folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			// Only Error severity is kept, so warnings such as hiding without new don't fail a
			// test.
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void New_writes_Shadows_and_Override_takes_its_place_in_VB_NET()
		{
			Find("Farm.Cow.Eat").setPropertyValue("New", bool.TrueString);
			Assert.Contains("Public Shadows Sub Eat()", Source(m_vb));
			// VB.NET does not allow Shadows and Overrides together, so setting Override on Run
			// must replace the Shadows written in the source with Overrides.
			Find("Farm.Cow.Run").setPropertyValue("Override", bool.TrueString);
			Assert.Contains("Public Overrides Sub Run()", Source(m_vb));
			// Clearing New removes Shadows again; the compile check that follows covers all three
			// edits at once.
			Find("Farm.Cow.Eat").setPropertyValue("New", bool.FalseString);
			Assert.Contains("Public Sub Eat()", Source(m_vb));
			Assert.Empty(Errors(m_vb));
			// From here Find resolves against the C# project, because m_project now holds it.
			m_project = HostSession.OpenProject(m_cs);
			Find("Zoo.Dog.Eat").setPropertyValue("New", bool.TrueString);
			Assert.Contains("public new void Eat()", Source(m_cs));
			Assert.Empty(Errors(m_cs));
		}

		[Fact]
		public void Override_takes_the_place_of_new_virtual()
		{
			m_project = HostSession.OpenProject(m_cs);
			// Dog.Run is new virtual. Override must replace both modifiers with override, which
			// compiles because Animal.Run is virtual.
			Find("Zoo.Dog.Run").setPropertyValue("Override", bool.TrueString);
			Assert.Contains("public override void Run()", Source(m_cs));
			Assert.Empty(Errors(m_cs));
		}

		[Fact]
		public void An_interface_taken_out_of_Implements_takes_the_clauses_naming_it()
		{
			// ToArray copies the matching links before any is deleted, so the deletes don't run
			// while the child sequence is being enumerated.
			foreach (Link link in Find("Farm.Cow").getChildEntities().Cast<Element>().OfType<Link>().Where(l => l.getUniqueName().getMetaclass() == "Implementation Link").ToArray())
				link.delete();
			// The trailing "\n" proves that Feed's line now ends after its parameter list, so its
			// Implements IFeed.Feed clause is gone; the next line checks that the class-level
			// Implements went too.
			Assert.Contains("Public Sub Feed(grams As Integer)\n", Source(m_vb));
			Assert.DoesNotContain("Implements", Source(m_vb));
			// Cow still declares Feed, which compiles without IFeed.
			Assert.Empty(Errors(m_vb));
		}
	}
}
