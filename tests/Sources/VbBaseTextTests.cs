using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.Wizards;
using Elrevia.Together.XMIExchange.util;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// A user's VB.NET project opened by the start: its types' Inherits and Implements read as their ExtendsText and
	/// ImplementsText, kept by a templet and written when set in the model, and C# type names imported from XMI
	/// written once.
	/// </summary>
	[Collection("Start")]
	public class VbBaseTextTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Zoo" + Guid.NewGuid().ToString("N"));

		public VbBaseTextTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Zoo.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Animal.vb"), "Namespace Zoo\n    Public Interface IFeed\n        Sub Eat()\n    End Interface\n\n    Public Interface IClean\n    End Interface\n\n"
				+ "    Public MustInherit Class Animal\n        Implements IFeed\n\n        Public Sub New(legs As Integer)\n        End Sub\n\n        Public Sub Eat() Implements IFeed.Eat\n        End Sub\n\n"
				+ "        Public MustOverride Function Sound() As String\n    End Class\n\n"
				+ "    Public Class Dog\n        Inherits Animal\n\n        Public Sub New()\n            MyBase.New(1)\n        End Sub\n\n"
				+ "        Public Overrides Function Sound() As String\n            Return \"woof\"\n        End Function\n    End Class\n\n    Public Class Pet\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private string Source(string file)
		{
			return File.ReadAllText(Path.Combine(m_folder, file)).Replace("\r", "");
		}

		/// <summary>
		/// Dog and Animal read their Inherits and Implements as written; saved as templets and applied (behind the
		/// licence check), Dog1 inherits Animal and Animal1 implements IFeed, its Eat naming IFeed.Eat, and the sources compile.
		/// </summary>
		[Theory]
		[InlineData("Dog", "        Inherits Zoo.Animal\n")]
		[InlineData("Animal", "        Implements Zoo.IFeed\n")]
		public void A_templet_of_a_VB_NET_class_keeps_its_Inherits_and_Implements(string type, string bases)
		{
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo";
			Assert.Equal("Animal", ((Entity)ModelAccess.getInstance().FindByName(zoo + ".Dog")).getPropertyValue("ExtendsText"));
			Assert.Equal("IFeed", ((Entity)ModelAccess.getInstance().FindByName(zoo + ".Animal")).getPropertyValue("ImplementsText"));
			Patterns.TempletAccessorUndoTests.SaveAndApplyTemplet(zoo, type, type + "BaseTemplet");

			string made = Source(type + "1.vb");
			Assert.Contains(bases, made);
			if (type == "Animal")
				Assert.Contains("Public Sub Eat() Implements IFeed.Eat\n", made);
			Assert.Empty(StructMoveTests.Errors(m_folder, true));
		}

		/// <summary>A VB.NET type's ExtendsText and ImplementsText set in the model are written as its Inherits and Implements, and taken out when emptied.</summary>
		[Fact]
		public void A_VB_NET_types_ExtendsText_and_ImplementsText_set_in_the_model_are_written_into_its_Inherits_and_Implements()
		{
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo.";
			((Entity)ModelAccess.getInstance().FindByName(zoo + "Pet")).setPropertyValue("ExtendsText", "Dog");
			((Entity)ModelAccess.getInstance().FindByName(zoo + "Dog")).setPropertyValue("ImplementsText", "IClean");
			((Entity)ModelAccess.getInstance().FindByName(zoo + "Animal")).setPropertyValue("ImplementsText", "IFeed, IClean");
			Assert.Contains("    Public Class Pet\n        Inherits Dog\n    End Class\n", Source("Animal.vb"));
			Assert.Contains("    Public Class Dog\n        Inherits Animal\n        Implements IClean\n", Source("Animal.vb"));
			Assert.Contains("        Implements IFeed, IClean\n", Source("Animal.vb"));
			Assert.Empty(StructMoveTests.Errors(m_folder, true));

			((Entity)ModelAccess.getInstance().FindByName(zoo + "Dog")).setPropertyValue("ImplementsText", null);
			Assert.Contains("    Public Class Dog\n        Inherits Animal\n\n", Source("Animal.vb"));
			Assert.Equal("IFeed, IClean", ((Entity)ModelAccess.getInstance().FindByName(zoo + "Animal")).getPropertyValue("ImplementsText"));
			Assert.Empty(StructMoveTests.Errors(m_folder, true));
		}

		/// <summary>A C# class's generic and array fields exported to XMI and imported into a VB.NET project (behind the licence check) keep their type names, each written once.</summary>
		[Fact]
		public void Generic_and_array_types_imported_from_XMI_into_VB_NET_are_written_once()
		{
			string farm = Path.Combine(m_folder, "Farm"), pen = Path.Combine(m_folder, "Pen");
			Directory.CreateDirectory(farm);
			Directory.CreateDirectory(pen);
			File.WriteAllText(Path.Combine(farm, "Keeper.cs"), "using System.Collections.Generic;\n\nnamespace Barn\n{\n\tpublic class Keeper\n\t{\n\t\tList<Keeper> pens;\n"
				+ "\t\tpublic int[][] Counts;\n\t\tpublic Dictionary<string, List<int>> Map;\n\n\t\tpublic List<Keeper> Herd()\n\t\t{\n\t\t\treturn pens;\n\t\t}\n\t}\n}\n");
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(HostSession.OpenProject(farm));
			data.setFileName(Path.Combine(m_folder, "Farm.xml"));
			XMIExportDialog.export(data, 0, false);
			File.WriteAllText(Path.Combine(pen, "Pen.vbproj"), "<Project />");
			XMI11Import.importXMI(new XMIImportData(HostSession.OpenProject(pen), Path.Combine(m_folder, "Farm.xml")));

			string keeper = File.ReadAllText(Path.Combine(pen, "Keeper.vb")).Replace("\r", "");
			foreach (string member in new[] { "Private pens As List<Keeper>\n", "Public Counts As int[][]\n", "Public Map As Dictionary<string, List<int>>\n", "Public Function Herd() As List<Keeper>\n" })
				Assert.Contains(member, keeper);
		}
	}
}
