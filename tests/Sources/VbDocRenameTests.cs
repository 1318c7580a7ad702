using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// A VB.NET project's doc comments as the model reads them, and a C# interface member renamed in the inspector
	/// where a type implementing it has a member of the new name, on projects of a new user's own opened by the start.
	/// </summary>
	[Collection("Start")]
	public class VbDocRenameTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "vbdoc-" + Guid.NewGuid().ToString("N"));

		public VbDocRenameTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The element named selected as the start selects it and its name set in the inspector (one undoable command); false where the inspector refuses the name.</summary>
		private static bool Rename(string element, string name)
		{
			ReferenceCollection diagram;
			IProperty property = PropertyManager.GetProperties(HostSession.Subject(element, out diagram)).Cast<IProperty>().Single(p => p.Descriptor.PropertyName == "$name");
			try
			{
				property.Value = name;
				return true;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		/// <summary>The errors of compiling the project's C# sources as C# 7.3, or its VB.NET ones (their runtime embedded).</summary>
		private string[] Errors(bool vb)
		{
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Zoo", Directory.GetFiles(m_folder, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Zoo", Directory.GetFiles(m_folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f), new Microsoft.CodeAnalysis.CSharp.CSharpParseOptions(Microsoft.CodeAnalysis.CSharp.LanguageVersion.CSharp7_3))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		/// <summary>Each member's and the module's ''' summary is its documentation in the model, as a method's is.</summary>
		[Fact]
		public void A_VbNet_field_event_and_module_read_their_doc_comment()
		{
			File.WriteAllText(Path.Combine(m_folder, "Zoo.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Zoo.vb"), "Namespace Zoo\n    ''' <summary>Opens the zoo.</summary>\n    Public Module Gate\n    End Module\n\n"
				+ "    Public Class Dog\n        ''' <summary>Its name.</summary>\n        Public Name As String\n        ''' <summary>Raised when it barks.</summary>\n        Public Event Barked()\n"
				+ "        ''' <summary>Feeds it.</summary>\n        Public Sub Feed()\n        End Sub\n    End Class\nEnd Namespace\n");
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo.";
			Assert.Empty(Errors(true));
			string[] documented = { "Gate", "Dog.Name", "Dog.Barked", "Dog.Feed" };
			Assert.Equal(new[] { "Opens the zoo.", "Its name.", "Raised when it barks.", "Feeds it." }, documented.Select(e => ModelAccess.getInstance().FindByName(zoo + e).getPropertyValue("$documentation")));
		}

		/// <summary>
		/// IFeed.Feed is refused the name of Dog's property Eat, as Dog implements it; renamed to a free name it
		/// renames Dog's Feed with it, the sources compiling after each step.
		/// </summary>
		[Fact]
		public void A_CSharp_interface_member_takes_no_name_a_member_of_a_type_implementing_it_bears()
		{
			string file = Path.Combine(m_folder, "Zoo.cs");
			File.WriteAllText(file, "namespace Zoo\n{\n    public interface IFeed\n    {\n        void Feed(int amount);\n    }\n\n"
				+ "    public class Dog : IFeed\n    {\n        public int Eat { get; set; }\n        public void Feed(int amount) { }\n    }\n}\n");
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo.", before = File.ReadAllText(file);
			Assert.False(Rename(zoo + "IFeed.Feed", "Eat"));
			Assert.Equal(before, File.ReadAllText(file));
			Assert.Empty(Errors(false));
			Assert.True(Rename(zoo + "IFeed.Feed", "Dine"));
			Assert.Contains("public void Dine(int amount) { }", File.ReadAllText(file));
			Assert.Empty(Errors(false));
		}
	}
}
