using System;
using System.IO;
using System.Linq;
using System.Xml;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.Wizards;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	// The XMI commands are licence-guarded and refused here; the tests run what the commands
	// open: the export of the export dialog and the import driver.
	public class XMIExchangeTests
	{
		static readonly ModelAccess Models = ModelAccess.getInstance();

		public XMIExchangeTests()
		{
			HostSession.Start();
		}

		static Entity Project(string name)
		{
			string folder = Path.Combine(Path.GetTempPath(), "xmi-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return Models.CreateProject(name, "csharp", folder);
		}

		// Shape (attribute name, operation area), Circle below Shape, Circle linked to Point.
		static Entity SampleModel()
		{
			Entity project = Project("Geometry");
			Entity package = Models.CreateEntity(project, "Package", "shapes");
			Entity shape = Models.CreateEntity(package, "Class", "Shape");
			Models.CreateEntity(shape, "Attribute", "name").setPropertyValue("TypeName", "string");
			Models.CreateEntity(shape, "Operation", "area");
			Entity circle = Models.CreateEntity(package, "Class", "Circle");
			Entity point = Models.CreateEntity(package, "Class", "Point");
			Models.CreateLink("Generalization Link", circle, shape);
			Models.CreateLink("Association Link", circle, point);
			return project;
		}

		static string Export(Entity project, int variant)
		{
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(project);
			data.setFileName(Path.Combine(project.getPropertyValue("$path"), "out", "model" + variant + ".xml"));
			XMIExportDialog.export(data, variant, false);
			return data.getFileName();
		}

		static Entity Child(Entity parent, string metaclass, string name)
		{
			for (EntityEnumeration e = parent.childEntities(); e.hasMoreElements();)
			{
				Entity child = e.next();
				if (child.getUniqueName().getMetaclass() == metaclass && (name == null || child.getName() == name))
					return child;
			}
			return null;
		}

		static string[] Children(Entity parent, string metaclass)
		{
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			for (EntityEnumeration e = parent.childEntities(); e.hasMoreElements();)
			{
				Entity child = e.next();
				if (child.getUniqueName().getMetaclass() == metaclass)
					names.Add(child.getName());
			}
			names.Sort(StringComparer.Ordinal);
			return names.ToArray();
		}

		[Fact]
		public void ExportWritesWellFormedXmi11WithTheModelInEveryVariant()
		{
			Entity project = SampleModel();
			for (int variant = 0; variant < XMIExportDialog.VARIANTS.Length; variant++)
			{
				XmlDocument xmi = new XmlDocument();
				xmi.Load(Export(project, variant));
				Assert.Equal("1.1", xmi.DocumentElement.GetAttribute("xmi.version"));
				string[] classes = xmi.GetElementsByTagName("UML:Class").Cast<XmlElement>().Select(c => c.GetAttribute("name")).ToArray();
				Assert.Contains("Shape", classes);
				Assert.Contains("Circle", classes);
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Attribute"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Operation"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Generalization"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Association"));
			}
		}

		[Fact]
		public void ImportIntoAnEmptyProjectRebuildsElementsAndLinks()
		{
			string file = Export(SampleModel(), 0);
			Entity target = Project("Target");
			XMI11Import.importXMI(new XMIImportData(target, file));

			Entity package = Child(target, "Package", "shapes");
			Assert.NotNull(package);
			Assert.Equal(new[] { "Circle", "Point", "Shape" }, Children(package, "Class"));
			Entity shape = Child(package, "Class", "Shape");
			Entity circle = Child(package, "Class", "Circle");
			Entity point = Child(package, "Class", "Point");
			Assert.Equal("string", Child(shape, "Attribute", "name").getPropertyValue("TypeName"));
			Assert.NotNull(Child(shape, "Operation", "area"));
			Assert.Same(shape, ((Link)Child(circle, "Generalization Link", null)).Destination);
			Assert.Same(point, ((Link)Child(circle, "Association Link", null)).Destination);
		}

		// A clash keeps both elements on rename (the one already there takes a free name) and
		// leaves only the imported one on replace.
		[Theory]
		[InlineData(XMI11Import.RENAME)]
		[InlineData(XMI11Import.REPLACE)]
		public void NameClashRenamesOrReplacesTheElementAlreadyThere(int choice)
		{
			Entity package = Models.CreateEntity(Project("Clash"), "Package", "shapes");
			Entity existing = Models.CreateEntity(package, "Class", "Shape");
			XMI11Import.setReplacementType(choice);

			Assert.Same(existing, Renamer.renameOrReplace(existing, "Shape"));
			if (choice == XMI11Import.RENAME)
			{
				Assert.Equal("Shape1", existing.getName());
				Assert.Equal("Shape", existing.getPropertyValue("originalName"));
			}
			else
				Assert.True(existing.isDeleted());
		}
	}
}
