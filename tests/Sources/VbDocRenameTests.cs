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

		/// <summary>Each member's and the module's ''' summary is its documentation in the model, as a method's is.</summary>
		[Fact]
		public void A_VbNet_field_event_and_module_read_their_doc_comment()
		{
			File.WriteAllText(Path.Combine(m_folder, "Zoo.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Zoo.vb"), "Namespace Zoo\n    ''' <summary>Opens the zoo.</summary>\n    Public Module Gate\n    End Module\n\n"
				+ "    Public Class Dog\n        ''' <summary>Its name.</summary>\n        Public Name As String\n        ''' <summary>Raised when it barks.</summary>\n        Public Event Barked()\n"
				+ "        ''' <summary>Feeds it.</summary>\n        Public Sub Feed()\n        End Sub\n    End Class\nEnd Namespace\n");
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo.";
			Assert.Empty(StructMoveTests.Errors(m_folder, true));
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
			Assert.False(NameRuleTests.Rename(zoo + "IFeed.Feed", "Eat"));
			Assert.Equal(before, File.ReadAllText(file));
			Assert.Empty(StructMoveTests.Errors(m_folder, false));
			Assert.True(NameRuleTests.Rename(zoo + "IFeed.Feed", "Dine"));
			Assert.Contains("public void Dine(int amount) { }", File.ReadAllText(file));
			Assert.Empty(StructMoveTests.Errors(m_folder, false));
		}
	}
}
