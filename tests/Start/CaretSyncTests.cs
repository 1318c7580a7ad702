using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>Synchronise Model View (menu 807) with the caret on a member's declaration, from the program's start.</summary>
	[Collection("Start")]
	public class CaretSyncTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "caret-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void Caret_on_a_fields_modifiers_type_or_line_end_selects_the_field_and_in_an_accessor_its_property()
		{
			string file = Path.Combine(m_folder, "Animal.cs"), text = "namespace Zoo\n{\n\tpublic class Animal\n\t{\n\t\tprivate int age;\n\t\tpublic event System.EventHandler Fed;\n\t\tpublic int Legs { get { return 4; } }\n\t}\n}\n";
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(file, text);
			HostSession.Start();
			string name = HostSession.OpenProject(m_folder).getName();
			foreach (int offset in new[] { text.IndexOf("rivate"), text.IndexOf("int"), text.IndexOf("age;") + 4, text.IndexOf("EventHandler"), text.IndexOf("return 4") })
			{
				Assert.Equal("807: done", HostSession.Menu(807, file + ":" + offset));
				Element selected = ModelAccess.getInstance().FindByName(name + (offset < text.IndexOf("public event") ? ".Zoo.Animal.age" : offset < text.IndexOf("Legs") ? ".Zoo.Animal.Fed" : ".Zoo.Animal.Legs"));
				Assert.Equal(selected.getUniqueName().getID(), ((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.Selected);
			}
		}
	}
}
