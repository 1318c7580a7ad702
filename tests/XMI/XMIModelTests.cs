using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.Wizards;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// What the model sets in a C# project opened as the start opens it reaches its sources and
	/// comes back from them on the next opening: operations imported from XMI (the import is behind
	/// the licence: the import driver is called) and a type renamed in the model.
	/// </summary>
	[Collection("Start")]
	public class XMIModelTests : IDisposable
	{
		readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmimodel-" + Guid.NewGuid().ToString("N"));

		public XMIModelTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		// A project folder with these files (name, text), opened as the start opens it.
		Entity Open(string name, params string[] files)
		{
			string folder = Path.Combine(m_folder, name);
			for (int i = 0; i < files.Length; i += 2)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, files[i])));
				File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
			}
			return HostSession.OpenProject(folder);
		}

		static Element Find(Entity project, string path)
		{
			return ModelAccess.getInstance().FindByName(project.getName() + "." + path);
		}

		static string Text(Entity project, string file)
		{
			return File.ReadAllText(Path.Combine(project.getPropertyValue("$path"), file));
		}

		// The export puts the data types of the parameters after the classes; the import writes each
		// operation with its parameters and their types, which the next opening reads back.
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void Operations_imported_from_xmi_keep_their_parameters_in_the_sources(int variant)
		{
			Entity zoo = Open("zoo", "Zoo.cs", "namespace Zoo\n{\n    public class Dog\n    {\n        public void Feed(int grams) { }\n        public void Play(Ball ball, string how) { }\n    }\n\n    public class Ball { }\n}\n");
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(zoo);
			data.setFileName(Path.Combine(m_folder, "zoo.xml"));
			XMIExportDialog.export(data, variant, false);
			Entity target = Open("target", "Target.csproj", "<Project Sdk=\"Microsoft.NET.Sdk\"/>");
			XMI11Import.importXMI(new XMIImportData(target, data.getFileName()));
			string dog = Text(target, Path.GetFileName(Find(target, "Zoo.Dog").getPropertyValue("$file")));
			Assert.Contains("void Feed(int grams)", dog);
			Assert.Contains("void Play(Ball ball, string how)", dog);
			target = HostSession.OpenProject(target.getPropertyValue("$path"));
			Assert.Equal("int grams", Find(target, "Zoo.Dog.Feed").getPropertyValue("Params"));
			Assert.Equal("Ball ball, string how", Find(target, "Zoo.Dog.Play").getPropertyValue("Params"));
		}

		// The bases are named plainly, qualified, through a using alias; the links stay on the
		// next opening, with the model file and without it.
		[Fact]
		public void A_type_renamed_in_the_model_is_renamed_where_the_sources_name_it()
		{
			Entity project = Open("shapes", "Shapes.cs", "namespace Geometry\n{\n    public interface IDrawable { }\n\n    public class Shape : IDrawable { }\n}\n",
				"Other/Circle.cs", "using Geometry;\nusing Base = Geometry.Shape;\n\nnamespace Other\n{\n    public class Circle : Shape { Shape next; }\n\n    public class Ring : Geometry.Shape, IDrawable { }\n\n    public class Dot : Base { }\n}\n");
			Find(project, "Geometry.Shape").setPropertyValue("$name", "Figure");
			Find(project, "Geometry.IDrawable").setPropertyValue("$name", "IPaintable");
			Assert.Equal("using Geometry;\nusing Base = Geometry.Figure;\n\nnamespace Other\n{\n    public class Circle : Figure { Figure next; }\n\n    public class Ring : Geometry.Figure, IPaintable { }\n\n    public class Dot : Base { }\n}\n", Text(project, "Other/Circle.cs"));
			Assert.Contains("public class Figure : IPaintable { }", Text(project, "Shapes.cs"));
			foreach (bool keepModel in new[] { true, false })
			{
				HostSession.CloseProject();
				if (!keepModel)
					File.Delete(Path.Combine(project.getPropertyValue("$path"), ModelAccess.ModelFileName));
				project = HostSession.OpenProject(project.getPropertyValue("$path"));
				Entity figure = (Entity)Find(project, "Geometry.Figure");
				foreach (string type in new[] { "Circle", "Ring", "Dot" })
				{
					Link generalization = null;
					foreach (Element child in ((Entity)Find(project, "Other." + type)).getChildEntities())
						generalization = child.getUniqueName().getMetaclass() == "Generalization Link" ? (Link)child : generalization;
					Assert.Same(figure, generalization.Destination);
				}
				Assert.Equal("IPaintable", Find(project, "Other.Ring").getPropertyValue("ImplementsText"));
			}
		}
	}
}
