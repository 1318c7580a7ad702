/*
 * Checks that VB.NET type text, such as arrays, generic types with Of, and a bracketed keyword
 * parameter, passes from a project's source into the model's TypeName and Params properties and
 * back into the .vb file. The constructor writes a project file and Barn.vb and starts the host.
 * Each test opens the project itself to get its name. Types flattens ten property values of a
 * class into one "|"-joined string, so a single assertion covers a whole class. Compilation is
 * checked through StructMoveTests.Errors.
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
	/// A user's VB.NET project opened by the start: its members' and parameters' types read into the model as
	/// written (DateTime, Dictionary(Of String, Integer), Integer(), List(Of Animal)), kept whole when a type or
	/// the parameters are set in the model, and by a templet of the class applied, the sources compiling.
	/// </summary>
	[Collection("Start")]
	public class VbTypeTextTests : IDisposable
	{
		/// <summary>
		/// A unique folder per test instance, named with a Guid, so tests never share files.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "VbType" + Guid.NewGuid().ToString("N"));

		public VbTypeTextTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Zoo.vbproj"), "<Project />");
			// The parameter "[when]" is bracketed because When is a VB keyword, and the parameter
			// ids shares its name with the field ids; both must survive being read and written.
			File.WriteAllText(Path.Combine(m_folder, "Barn.vb"), "Imports System\nImports System.Collections.Generic\n\nNamespace Farm\n    Public Class Animal\n    End Class\n\n"
				+ "    Public Class Barn\n        Private opened As DateTime\n        Private counts As Dictionary(Of String, Integer)\n        Private ids As Integer()\n        Private pens As List(Of Animal)\n\n"
				+ "        Public Sub Count(d As Dictionary(Of String, Integer), ids As Integer(), [when] As DateTime)\n        End Sub\n\n"
				+ "        Public Function Herd() As List(Of Animal)\n            Return pens\n        End Function\n\n        Public Property Map As Dictionary(Of String, Integer)\n    End Class\nEnd Namespace\n");
			// The project is not opened here; each test opens it and uses the name it returns.
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private static Entity Find(string name)
		{
			// A cast rather than "as", so an element that is not an Entity throws at once.
			return (Entity)ModelAccess.getInstance().FindByName(name);
		}

		private static string Types(string barn)
		{
			Entity count = Find(barn + ".Count");
			// The order is: TypeName of opened, counts, ids, pens, Herd and Map; then Count's
			// whole Params text; then the TypeName of Count's parameters 0 to 2. Herd and pens
			// both read "List(Of Animal)", which is why that value appears twice in the expected
			// strings.
			return string.Join("|", new[] { "opened", "counts", "ids", "pens", "Herd", "Map" }.Select(m => Find(barn + "." + m).getPropertyValue("TypeName"))
				.Concat(new[] { count.getPropertyValue("Params") }).Concat(Enumerable.Range(0, 3).Select(n => count.getPropertyValue("Parameters[" + n + "].TypeName"))));
		}

		[Fact]
		public void A_VB_NET_members_and_parameters_types_read_as_written_and_set_in_the_model_stay_whole()
		{
			string farm = HostSession.OpenProject(m_folder).getName() + ".Farm";
			Assert.Equal("DateTime|Dictionary(Of String, Integer)|Integer()|List(Of Animal)|List(Of Animal)|Dictionary(Of String, Integer)|"
				+ "d As Dictionary(Of String, Integer), ids As Integer(), [when] As DateTime|Dictionary(Of String, Integer)|Integer()|DateTime", Types(farm + ".Barn"));

			// Only the first parameter's name changes, from d to m; the types must be written back
			// unchanged.
			Find(farm + ".Barn.Count").setPropertyValue("Params", "m As Dictionary(Of String, Integer), ids As Integer(), [when] As DateTime");
			Find(farm + ".Barn.opened").setPropertyValue("TypeName", "Dictionary(Of String, Integer)");
			// The types of the field opened and the property Map are swapped, each becoming the
			// other's original type.
			Find(farm + ".Barn.Map").setPropertyValue("TypeName", "DateTime");
			string source = File.ReadAllText(Path.Combine(m_folder, "Barn.vb")).Replace("\r", "");
			Assert.Contains("        Public Sub Count(m As Dictionary(Of String, Integer), ids As Integer(), [when] As DateTime)\n", source);
			Assert.Contains("        Private opened As Dictionary(Of String, Integer)\n", source);
			Assert.Contains("        Public Property Map As DateTime\n", source);
			Assert.Empty(StructMoveTests.Errors(m_folder, true));
			// Compared with the first reading, only opened, Map and the first name in Params
			// differ; Count's three parameter types are unchanged.
			Assert.Equal("Dictionary(Of String, Integer)|Dictionary(Of String, Integer)|Integer()|List(Of Animal)|List(Of Animal)|DateTime|"
				+ "m As Dictionary(Of String, Integer), ids As Integer(), [when] As DateTime|Dictionary(Of String, Integer)|Integer()|DateTime", Types(farm + ".Barn"));
		}

		/// <summary>The class saved as a templet and applied (behind the licence check) declares its members with the types as written, and the sources compile.</summary>
		[Fact]
		public void A_templet_of_a_VB_NET_class_keeps_its_types_as_written()
		{
			string farm = HostSession.OpenProject(m_folder).getName() + ".Farm";
			// The templet is saved from Barn and applied, which produces a class Barn1 in
			// Barn1.vb, as the next line reads.
			Patterns.TempletAccessorUndoTests.SaveAndApplyTemplet(farm, "Barn", "BarnTypeTemplet");
			string made = File.ReadAllText(Path.Combine(m_folder, "Barn1.vb")).Replace("\r", "");
			foreach (string member in new[] { "Private opened As DateTime\n", "Private counts As Dictionary(Of String, Integer)\n", "Private pens As List(Of Animal)\n",
				"Public Sub Count(d As Dictionary(Of String, Integer), ids As Integer(), [when] As DateTime)\n", "Public Function Herd() As List(Of Animal)\n", "Public Property Map As Dictionary(Of String, Integer)\n" })
				Assert.Contains(member, made);
			Assert.Empty(StructMoveTests.Errors(m_folder, true));
			// All ten type values of the new class must equal the original's.
			Assert.Equal(Types(farm + ".Barn"), Types(farm + ".Barn1"));
		}
	}
}
