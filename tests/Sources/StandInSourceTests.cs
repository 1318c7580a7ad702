using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// A user's C# delegate, attribute class and types moved or deleted from the program's start, the sources
	/// compiling after each step: a delegate keeps its return type through the model, a templet and XMI; an
	/// attribute's uses follow its rename and move; a global:: qualifier stays on a moved type; a file a type
	/// left goes where another file declares its namespace, and stays where none does.
	/// </summary>
	[Collection("Start")]
	public class StandInSourceTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
		private readonly string m_farm;

		public StandInSourceTests()
		{
			m_farm = Path.Combine(m_folder, "Farm");
			Directory.CreateDirectory(m_farm);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private string Read(string file)
		{
			return File.ReadAllText(Path.Combine(m_farm, file)).Replace("\r", "");
		}

		/// <summary>
		/// A C# delegate's return type is its TypeName, as DesignPatterns' templets and XMIExchange's XMI read and write it: set in
		/// the model (with its Params) it is written into the declaration, and a templet saved from it and an XMI
		/// export imported into a new project give it back.
		/// </summary>
		[Fact]
		public void A_CSharp_delegate_keeps_its_return_type_through_the_model_a_templet_and_XMI()
		{
			File.WriteAllText(Path.Combine(m_farm, "Alarm.cs"), "namespace Zoo\n{\n\tpublic delegate int Alarm(string why);\n}\n");
			string zoo = HostSession.OpenProject(m_farm).getName() + ".Zoo";
			Entity alarm = (Entity)ModelAccess.getInstance().FindByName(zoo + ".Alarm");
			Assert.Equal("int", alarm.getPropertyValue("TypeName"));
			alarm.setPropertyValue("TypeName", "long");
			alarm.setPropertyValue("Params", "int times");
			Assert.Contains("public delegate long Alarm(int times);", Read("Alarm.cs"));

			Patterns.TempletAccessorUndoTests.SaveAndApplyTemplet(zoo, "Alarm", "AlarmTemplet");
			Assert.Contains("public delegate long Alarm1(int times);", Read("Alarm1.cs"));
			Assert.Empty(StructMoveTests.Errors(m_farm, false));
			HostSession.CloseProject();
			Assert.Contains("public delegate long Alarm();", XMI.RoundTripCompileTests.RoundTrip(m_folder, "Farm", "Yard", false, 0));
		}

		/// <summary>An attribute class renamed renames its uses, which leave out its Attribute suffix, and moved into another namespace gives them its using or qualifier.</summary>
		[Fact]
		public void An_attribute_class_renamed_or_moved_takes_its_uses_with_it()
		{
			File.WriteAllText(Path.Combine(m_farm, "Tag.cs"), "using System;\n\nnamespace Farm\n{\n\tpublic class TagAttribute : Attribute\n\t{\n\t\tpublic TagAttribute(int n) { }\n\t}\n\n"
				+ "\t[Tag(1)]\n\tpublic class Goat\n\t{\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_farm, "Cow.cs"), "namespace Barn\n{\n\t[Farm.Tag(2)]\n\tpublic class Cow\n\t{\n\t}\n}\n");
			string project = HostSession.OpenProject(m_farm).getName();
			Assert.True(NameRuleTests.Rename(project + ".Farm.TagAttribute", "MarkAttribute"));
			Assert.Contains("\t[Mark(1)]\n\tpublic class Goat", Read("Tag.cs"));
			Assert.Contains("[Farm.Mark(2)]", Read("Cow.cs"));
			Assert.Empty(StructMoveTests.Errors(m_farm, false));

			HostSession.Run("$cut", project + ".Farm.MarkAttribute");
			Assert.Equal("$paste: done", HostSession.Run("$paste", project + ".Barn"));
			Assert.StartsWith("using System;\nusing Barn;\n", Read("Tag.cs"));
			Assert.Contains("[Barn.Mark(2)]", Read("Cow.cs"));
			Assert.Empty(StructMoveTests.Errors(m_farm, false));
		}

		/// <summary>A type moved into another namespace keeps the global:: before the namespace that qualifies it.</summary>
		[Fact]
		public void A_moved_type_named_after_global_keeps_it()
		{
			File.WriteAllText(Path.Combine(m_farm, "Goat.cs"), "namespace Farm\n{\n\tpublic class Goat\n\t{\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_farm, "Cow.cs"), "namespace Barn\n{\n\tpublic class Cow\n\t{\n\t\tpublic global::Farm.Goat Kid = new global::Farm.Goat();\n\t}\n}\n");
			string project = HostSession.OpenProject(m_farm).getName();
			HostSession.Run("$cut", project + ".Farm.Goat");
			Assert.Equal("$paste: done", HostSession.Run("$paste", project + ".Barn"));
			Assert.Contains("public global::Barn.Goat Kid = new global::Barn.Goat();", Read("Cow.cs"));
			Assert.Empty(StructMoveTests.Errors(m_farm, false));
		}

		/// <summary>
		/// A type deleted takes its file with it where another file declares its namespace, and undone brings it back;
		/// a type moved out of the only file declaring its namespace leaves the file, and the package, there.
		/// </summary>
		[Fact]
		public void A_file_a_type_left_goes_unless_it_alone_declares_its_namespace()
		{
			File.WriteAllText(Path.Combine(m_farm, "Goat.cs"), "using System;\n\nnamespace Farm\n{\n\tpublic class Goat\n\t{\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_farm, "Cow.cs"), "namespace Farm\n{\n\tpublic class Cow\n\t{\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_farm, "Pig.cs"), "namespace Barn\n{\n\tpublic class Pig\n\t{\n\t}\n}\n");
			string project = HostSession.OpenProject(m_farm).getName();
			Assert.Equal("$delete: done", HostSession.Run("$delete", project + ".Farm.Goat"));
			Assert.False(File.Exists(Path.Combine(m_farm, "Goat.cs")));
			((Elrevia.Together.InternalAPI.Undo.IUndoService)Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(Elrevia.Together.InternalAPI.Undo.IUndoService))).Undo();
			Assert.Contains("public class Goat", Read("Goat.cs"));

			HostSession.Run("$cut", project + ".Farm.Cow");
			Assert.Equal("$paste: done", HostSession.Run("$paste", project + ".Barn"));
			HostSession.Run("$cut", project + ".Farm.Goat");
			Assert.Equal("$paste: done", HostSession.Run("$paste", project + ".Barn"));
			Assert.Equal(new[] { "Cow.cs", "Goat.cs", "Goat2.cs", "Pig.cs" }, Directory.GetFiles(m_farm, "*.cs").Select(Path.GetFileName).OrderBy(f => f));
			Assert.DoesNotContain("namespace Farm", Read("Cow.cs"));
			Assert.Equal("using System;\n\nnamespace Farm\n{\n}\n", Read("Goat.cs"));
			Assert.NotNull(ModelAccess.getInstance().FindByName(project + ".Farm"));
			Assert.Empty(StructMoveTests.Errors(m_farm, false));
		}
	}
}
