/*
 * Writes a small C# project for each test: an interface IShape, a class Square implementing it,
 * and an abstract Figure with a field and an abstract method. The constructor opens this project
 * before the test runs. Tests look up elements by dotted path through Find, which adds the
 * project's name in front. One test edits a file between two opens, one drives the stub pattern
 * and reads the source it writes, and one exports XMI and queries it with XPath.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.Wizards;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// A C# project's sources read into its model by the program's start, as the project's jobs read
	/// them: a second start reads back exactly the sources, the stub implementation of an interface
	/// and the XMI export find what the code declares.
	/// </summary>
	[Collection("Start")]
	public class ReaderTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "reader-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Set by the constructor and replaced whenever a test reopens the project, so Find always
		/// looks under the current one.
		/// </summary>
		private Entity m_project;

		public ReaderTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "IShape.cs"),
				"namespace Shapes\n{\n    public interface IShape\n    {\n        double Area { get; }\n        void Scale(double factor, int times);\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Square.cs"),
				"namespace Shapes\n{\n    public class Square : IShape\n    {\n    }\n\n    public abstract class Figure\n    {\n        protected string label;\n        public abstract void Move(int dx, int dy);\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private Element Find(string path)
		{
			return ModelAccess.getInstance().FindByName(m_project.getName() + "." + path);
		}

		[Fact]
		public void SecondStartReadsBackExactlyTheSources()
		{
			// The project is closed before the file changes, so the next open must read the edited
			// text, in which Square becomes Box and the label field is gone.
			HostSession.CloseProject();
			File.WriteAllText(Path.Combine(m_folder, "Square.cs"), File.ReadAllText(Path.Combine(m_folder, "Square.cs"))
				.Replace("class Square", "class Box").Replace("        protected string label;\n", ""));
			m_project = HostSession.OpenProject(m_folder);

			// Neither the old class nor the removed field may remain from the earlier model.
			Assert.Null(Find("Shapes.Square"));
			Assert.Null(Find("Shapes.Figure.label"));
			Assert.NotNull(Find("Shapes.Figure.Move"));
			Entity box = (Entity)Find("Shapes.Box");
			// Box's only child must be a Link, its realization of IShape, and Single also fails if
			// there is any extra child.
			Link link = (Link)box.getChildEntities().Cast<Entity>().Single();
			// Assert.Same checks identity: the link must point at the very IShape element found by
			// name.
			Assert.Same(Find("Shapes.IShape"), link.Destination);
		}

		[Fact]
		public void StubImplementationOfTheInterfaceWritesItsMembersIntoTheClassSource()
		{
			Entity square = (Entity)Find("Shapes.Square");
			// Square is put on a new class diagram, and the shown reference's id then serves as
			// the subject path.
			Element shown = m_project.createChildReferenceCollection("Class Diagram", null).addReference(square, null);
			IAction action = ActionsAccess.ActionRegistry.GetAction("$pattern_stub_implementation");
			ReferenceCollection diagram;
			Element subject = HostSession.Subject(shown.getUniqueName().getID().ToString(), out diagram);
			// The action reports disabled on the shown Square, and the test then drives the
			// pattern through the pattern manager instead.
			Assert.Equal("disabled", HostSession.State(action, HostSession.Context(action, subject, diagram, null)));

			IPattern pattern = PatternManagerAccess.Manager.GetPattern("Create stub");
			// $container takes the id of the class that receives the stubs.
			pattern.GetProperties()["$container"] = square.getUniqueName().getID();
			// Prepare, CanApply and Apply are called in that order, and each must return true.
			Assert.True(pattern.Prepare());
			Assert.True(pattern.CanApply());
			Assert.True(pattern.Apply());

			string text = File.ReadAllText(Path.Combine(m_folder, "Square.cs"));
			Assert.Contains("public double Area", text);
			Assert.Contains("public void Scale(double factor, int times)", text);
			// The model's Params property must match the parameter list written to the file.
			Assert.Equal("double factor, int times", Find("Shapes.Square.Scale").getPropertyValue("Params"));
		}

		[Fact]
		public void XmiExportHoldsAttributeTypesAbstractClassesAndParameters()
		{
			m_project.createChildReferenceCollection("Class Diagram", null);
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(m_project);
			// The out subfolder is not created here, so the export itself has to create it.
			data.setFileName(Path.Combine(m_folder, "out", "model.xml"));
			XMIExportDialog.export(data, 0, false);

			XmlDocument xmi = new XmlDocument();
			xmi.Load(data.getFileName());
			// Figure must appear exactly once among the UML:Class elements.
			XmlElement figure = xmi.GetElementsByTagName("UML:Class").Cast<XmlElement>().Single(c => c.GetAttribute("name") == "Figure");
			Assert.Equal("true", figure.GetAttribute("isAbstract"));
			// Types are written as references, so this resolves an xmi.id to the name attribute of
			// the element that carries it; .Value throws if no element matches.
			Func<string, string> typeName = id => xmi.SelectSingleNode("//*[@xmi.id='" + id + "']/@name").Value;
			// The first attribute is label, the only field Figure declares.
			XmlElement label = (XmlElement)figure.GetElementsByTagName("UML:Attribute")[0];
			Assert.Equal("string", typeName(((XmlElement)label.GetElementsByTagName("UML:DataType")[0]).GetAttribute("xmi.idref")));
			// Only parameters of kind "inout" are compared, each written as "name type": dx of
			// type int gives "dx int".
			string[] parameters = figure.GetElementsByTagName("UML:Parameter").Cast<XmlElement>().Where(p => p.GetAttribute("kind") == "inout")
				.Select(p => p.GetAttribute("name") + " " + typeName(p.GetAttribute("type"))).ToArray();
			Assert.Equal(new[] { "dx int", "dy int" }, parameters);
		}
	}
}
