/*
 * Writes a VB.NET project whose Point declares X and Y in one statement, and whose Animal
 * implements IAnimal.Feed with a method named Eat. The constructor opens the project once and
 * keeps the name prefix, so each test only runs copy, cut and paste. Each test then matches the
 * rewritten file and compiles it with Errors.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// A user's VB.NET fields declared together and members implementing an interface, copied and
	/// moved from the program's start, the sources compiling after each step.
	/// </summary>
	[Collection("Start")]
	public class VbFieldMoveTests : IDisposable
	{
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "vbfieldmove-" + Guid.NewGuid().ToString("N"));
		private readonly string m_file;
		/// <summary>
		/// The opened project's name plus ".Zoo.", so a member name can be appended directly.
		/// </summary>
		private readonly string m_zoo;

		public VbFieldMoveTests()
		{
			m_file = Path.Combine(m_vb, "Zoo.vb");
			Directory.CreateDirectory(m_vb);
			File.WriteAllText(Path.Combine(m_vb, "Zoo.vbproj"), "<Project />");
			// Cage starts empty, so after the pastes its contents are only what the tests moved
			// into it.
			File.WriteAllText(m_file, "Namespace Zoo\n    Public Interface IAnimal\n        Sub Feed(amount As Integer)\n    End Interface\n\n"
				+ "    Public Class Pet\n        Implements IAnimal\n\n        Public Sub Feed(amount As Integer) Implements IAnimal.Feed\n        End Sub\n    End Class\n\n"
				+ "    Public Class Animal\n        Inherits Pet\n        Implements IAnimal\n\n        Public Sub Eat(amount As Integer) Implements IAnimal.Feed\n        End Sub\n    End Class\n\n"
				+ "    Public Class Point\n        Public X, Y As Integer\n    End Class\n\n    Public Class Cage\n    End Class\nEnd Namespace\n");
			HostSession.Start();
			// Start must come before OpenProject.
			m_zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
		}

		public void Dispose()
		{
			// The project is closed before its folder is deleted.
			HostSession.CloseProject();
			Directory.Delete(m_vb, true);
		}

		/// <summary>The errors of compiling the project's sources (the VB.NET runtime embedded).</summary>
		private string[] Errors()
		{
			// The same compile as the other VB.NET tests: the runtime is embedded, and only
			// error-severity diagnostics are returned as text.
			return Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Zoo", Directory.GetFiles(m_vb, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void A_field_declared_beside_others_is_copied_and_moved_alone()
		{
			HostSession.Run("$copy", m_zoo + "Point.Y");
			// The copy is named Y in Cage because Cage has no member of that name yet.
			Assert.Equal("$paste: done (" + m_zoo + "Cage.Y)", HostSession.Run("$paste", m_zoo + "Cage"));
			HostSession.Run("$cut", m_zoo + "Point.X");
			// Cutting X out of "Public X, Y As Integer" must leave Y declared alone in Point.
			Assert.Equal("$paste: done", HostSession.Run("$paste", m_zoo + "Cage"));
			Assert.Matches(@"Class Point\s*Public Y As Integer\s*End Class", File.ReadAllText(m_file));
			// X is written after the copied Y as a declaration of its own.
			Assert.Matches(@"Class Cage\s*Public Y As Integer\s*Public X As Integer\s*End Class", File.ReadAllText(m_file));
			Assert.Empty(Errors());
		}

		[Fact]
		public void A_member_moved_leaves_its_Implements_clause()
		{
			HostSession.Run("$cut", m_zoo + "Animal.Eat");
			Assert.Equal("$paste: done", HostSession.Run("$paste", m_zoo + "Cage"));
			// Cage does not implement IAnimal, so Eat arrives without its Implements clause and
			// the file still compiles.
			Assert.Matches(@"Class Cage\s*Public Sub Eat\(amount As Integer\)\s*End Sub\s*End Class", File.ReadAllText(m_file));
			Assert.Empty(Errors());
		}
	}
}
