using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.Wizards;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	// The XMI commands are licence-guarded and refused here; the tests run what the commands
	// open: the export of the export dialog and the import driver.
	[Collection("Start")]
	public class XMIExchangeTests : IDisposable
	{
		static readonly ModelAccess Models = ModelAccess.getInstance();
		readonly System.Collections.Generic.List<Entity> m_projects = new System.Collections.Generic.List<Entity>();

		public XMIExchangeTests()
		{
			HostSession.Start();
		}

		public void Dispose()
		{
			foreach (Entity project in m_projects)
			{
				string folder = project.getPropertyValue("$path");
				Models.CloseProject(project);
				Directory.Delete(folder, true);
			}
		}

		Entity Project(string name)
		{
			string folder = Path.Combine(Path.GetTempPath(), "xmi-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Entity project = Models.CreateProject(name, "csharp", folder);
			m_projects.Add(project);
			return project;
		}

		// Shape (attribute name, operation area), Circle below Shape, Circle linked to many Points,
		// Point depending on Shape; a use case diagram (actor User using Draw) and a statechart
		// (start, Idle with an internal transition, a transition); the project's default class diagram.
		Entity SampleModel()
		{
			Entity project = Project("Geometry");
			project.createChildReferenceCollection("Class Diagram", null);
			Entity package = Models.CreateEntity(project, "Package", "shapes");
			Entity shape = Models.CreateEntity(package, "Class", "Shape");
			Models.CreateEntity(shape, "Attribute", "name").setPropertyValue("TypeName", "string");
			Models.CreateEntity(shape, "Operation", "area");
			Entity circle = Models.CreateEntity(package, "Class", "Circle");
			Entity point = Models.CreateEntity(package, "Class", "Point");
			Models.CreateLink("Generalization Link", circle, shape);
			Models.CreateLink("Association Link", circle, point).setPropertyValue("@supplierCardinality", "0..*");
			Models.CreateLink("Dependency Link", point, shape);
			Drawn(package, "Use Case Diagram", "Actor", "User", "Use Case", "Draw", "Communicates Link");
			Drawn(package, "State Diagram", "Start State", null, "State", "Idle", "Transition");
			Models.CreateEntity(Child(Child(package, "State Diagram", null), "State", "Idle"), "Internal Transition", "tick");
			return project;
		}

		// A diagram holding two elements joined by a link, each shown on it.
		static void Drawn(Entity package, string kind, string sourceKind, string source, string destinationKind, string destination, string linkKind)
		{
			ReferenceCollection diagram = package.createChildReferenceCollection(kind, null);
			Entity from = diagram.createChildEntity(sourceKind, null), to = diagram.createChildEntity(destinationKind, null);
			if (source != null)
				from.setPropertyValue("$name", source);
			to.setPropertyValue("$name", destination);
			Models.CreateLink(linkKind, from, to);
			diagram.addReference(from, null);
			diagram.addReference(to, null);
		}

		static string Export(Entity project, int variant, string encoding = null)
		{
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(project);
			data.setFileName(Path.Combine(project.getPropertyValue("$path"), "out", "model" + variant + ".xml"));
			data.setEncoding(encoding ?? data.getEncoding());
			XMIExportDialog.export(data, variant, false);
			return data.getFileName();
		}

		static Entity Child(Entity parent, string metaclass, string name)
		{
			foreach (Entity child in parent.getChildEntities())
				if (child.getUniqueName().getMetaclass() == metaclass && (name == null || child.getName() == name))
					return child;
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

		// The import dialog as the user fills it and clicks OK; the text of a message it shows, which
		// the user closes, and then the dialog too.
		static string ImportThroughDialog(Entity project, string file)
		{
			string message = null;
			bool clicked = false;
			using (XMIImportDialog dialog = new XMIImportDialog(project))
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
						if (form != dialog && form.Modal)
						{
							message = (string)(form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(form) ?? form.Text);
							form.Close();
						}
					if (!dialog.Visible || clicked)
					{
						dialog.Close();
						return;
					}
					clicked = true;
					dialog.Controls.OfType<TextBox>().Single().Text = file;
					// Clicked once this tick is over: the timer does not tick while its handler runs.
					dialog.BeginInvoke((MethodInvoker)delegate { ((Button)dialog.AcceptButton).PerformClick(); });
				};
				timer.Start();
				dialog.ShowDialog();
			}
			return message;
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
				string[] ids = xmi.SelectNodes("//@xmi.id").Cast<XmlAttribute>().Select(a => a.Value).ToArray();
				Assert.Empty(xmi.SelectNodes("//@xmi.idref").Cast<XmlAttribute>().Select(a => a.Value).Except(ids));
				string[] classes = xmi.GetElementsByTagName("UML:Class").Cast<XmlElement>().Select(c => c.GetAttribute("name")).ToArray();
				Assert.Contains("Shape", classes);
				Assert.Contains("Circle", classes);
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Attribute"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Operation"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Generalization"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Association"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Actor"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:UseCase"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:SimpleState"));
				Assert.NotEmpty(xmi.GetElementsByTagName("UML:Transition"));
			}
		}

		// Each encoding the export dialog lists, the formats in turn: the file names the encoding in
		// its declaration and comes back through the import dialog's OK, with no message.
		[Fact]
		public void ImportDialogReadsTheExportInEveryEncoding()
		{
			Entity project = SampleModel();
			string[] encodings = XMIExportData.getEncodings();
			for (int i = 0; i < encodings.Length; i++)
			{
				string file = Export(project, i % XMIExportDialog.VARIANTS.Length, encodings[i]);
				new XmlDocument().Load(file);
				Entity target = Project("Target");
				Assert.Null(ImportThroughDialog(target, file));
				Assert.Equal(new[] { "Circle", "Point", "Shape" }, Children(Child(target, "Package", "shapes"), "Class"));
			}
		}

		// An object flow with a stereotype, in the Together ControlCenter variant that writes flows:
		// the file is well formed and the flow carries the stereotype.
		[Fact]
		public void ExportWritesTheStereotypeOfAnObjectFlowOnTheFlow()
		{
			Entity project = Project("Kitchen");
			Drawn(project, "Activity Diagram", "Activity", "Cook", "Object", "Meal", "Object Flow");
			Entity cook = Child(Child(project, "Activity Diagram", null), "Activity", "Cook");
			Child(cook, "Object Flow", null).setPropertyValue("@stereotype", "serves");
			XmlDocument xmi = new XmlDocument();
			xmi.Load(Export(project, 3));
			XmlElement flow = (XmlElement)xmi.GetElementsByTagName("UML:Flow").Cast<XmlElement>().Single();
			XmlElement stereotype = xmi.GetElementsByTagName("UML:Stereotype").Cast<XmlElement>().Single(s => s.GetAttribute("name") == "serves");
			Assert.Equal(stereotype.GetAttribute("xmi.id"), flow.GetAttribute("stereotype"));
		}

		// A note linked from a node of a deployment diagram is no association of the node.
		[Fact]
		public void ExportWritesNoAssociationForANoteLinkOfANode()
		{
			Entity project = Project("Plant");
			Drawn(project, "Deployment Diagram", "Node", "Server", "Note", "rack", "Note Link");
			for (int variant = 0; variant < XMIExportDialog.VARIANTS.Length; variant++)
			{
				XmlDocument xmi = new XmlDocument();
				xmi.Load(Export(project, variant));
				Assert.Single(xmi.GetElementsByTagName("UML:Node"));
				Assert.Empty(xmi.GetElementsByTagName("UML:Association"));
			}
		}

		[Fact]
		public void ImportDialogTellsOfAMissingFileOrOneThatIsNoXml()
		{
			Entity target = Project("Target");
			string text = Path.Combine(target.getPropertyValue("$path"), "notes.xml");
			File.WriteAllText(text, "just some notes");
			Assert.Contains("missing.xml", ImportThroughDialog(target, Path.Combine(target.getPropertyValue("$path"), "missing.xml")));
			Assert.NotNull(ImportThroughDialog(target, text));
			Assert.Empty(target.getChildEntities());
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
			Link association = (Link)Child(circle, "Association Link", null);
			Assert.Same(point, association.Destination);
			Assert.Equal("0..*", association.getPropertyValue("@supplierCardinality"));
			Assert.Same(shape, ((Link)Child(point, "Dependency Link", null)).Destination);
		}

		// Diagrams travel in the Unisys variant: each comes back in its package with the elements
		// it holds, their link (a communication comes back as the association XMI makes of it), a
		// view of each; a dependency's ends come in nested tags there.
		[Fact]
		public void ImportRebuildsUseCaseDiagramAndStatechart()
		{
			string file = Export(SampleModel(), 1);
			Entity target = Project("Target");
			XMI11Import.importXMI(new XMIImportData(target, file));

			Entity package = Child(target, "Package", "shapes");
			ReferenceCollection useCases = (ReferenceCollection)Child(package, "Use Case Diagram", null);
			Entity user = Child(useCases, "Actor", "User");
			Assert.Same(Child(useCases, "Use Case", "Draw"), ((Link)Child(user, "Association Link", null)).Destination);
			Assert.Equal(3, useCases.AllReferences.Count);
			ReferenceCollection states = (ReferenceCollection)Child(package, "State Diagram", null);
			Entity start = Child(states, "Start State", null);
			Assert.Same(Child(states, "State", "Idle"), ((Link)Child(start, "Transition", null)).Destination);
			Assert.Equal(4, states.AllReferences.Count);
			Assert.Same(Child(package, "Class", "Shape"), ((Link)Child(Child(package, "Class", "Point"), "Dependency Link", null)).Destination);
		}

		// The model refuses the package's name while the package already there bears it: on
		// rename that one takes a free name and keeps its class, on replace it goes; either way the
		// imported package gets the name.
		[Theory]
		[InlineData(XMI11Import.RENAME)]
		[InlineData(XMI11Import.REPLACE)]
		public void NameClashOnImportRenamesOrReplacesThePackageAlreadyThere(int choice)
		{
			string file = Export(SampleModel(), 0);
			Entity target = Project("Clash");
			Entity existing = Models.CreateEntity(target, "Package", "shapes");
			Entity shape = Models.CreateEntity(existing, "Class", "Shape");
			XMI11Import.setReplacementType(choice);
			XMI11Import.importXMI(new XMIImportData(target, file));

			Entity imported = Child(target, "Package", "shapes");
			Assert.NotSame(existing, imported);
			Assert.Equal(new[] { "Circle", "Point", "Shape" }, Children(imported, "Class"));
			if (choice == XMI11Import.RENAME)
			{
				Assert.Equal("shapes1", existing.getName());
				Assert.Same(existing, shape.getParent());
			}
			else
				Assert.True(shape.isDeleted());
		}

		// Once an export is written, no collaboration is current any more.
		[Fact]
		public void NoCollaborationIsCurrentOnceTheExportIsWritten()
		{
			Export(SampleModel(), 0);
			Assert.Null(XMI11Export.getCurrentCollaboration());
		}

		// A signal event written in the Unisys variant refers to the signal written for it among
		// the export's signals.
		[Fact]
		public void UnisysSignalEventRefersToItsSignal()
		{
			Entity project = Project("Bell");
			Export(project, 1);
			string file = Path.Combine(project.getPropertyValue("$path"), "event.xml");
			XMLWriter writer = new XMLWriter(file, new XMIExportProperties().getEncodingForJava());
			writer.write("<XMI xmlns:UML='href://org.omg/UML/1.3'>");
			new XMIEvent(writer, XMIEvent.SIGNALEVENT, "ring").writeXMI11Element();
			((XMIElementCollector)typeof(XMI11Export).GetField("_signalCollector", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).write(writer);
			writer.write("</XMI>");
			writer.close();
			XmlDocument xmi = new XmlDocument();
			xmi.Load(file);
			XmlElement signal = xmi.GetElementsByTagName("UML:Signal").Cast<XmlElement>().Single();
			XmlElement reference = xmi.GetElementsByTagName("Behavioral_Elements.Common_Behavior.Signal").Cast<XmlElement>().Single();
			Assert.Equal(signal.GetAttribute("xmi.id"), reference.GetAttribute("xmi.idref"));
		}

		// The user cancels the dialog a name clash shows: the import ends and the package already
		// there stays with its class.
		[Fact]
		public void CancelOnANameClashKeepsThePackageAlreadyThere()
		{
			string file = Export(SampleModel(), 0);
			Entity target = Project("Clash");
			Entity existing = Models.CreateEntity(target, "Package", "shapes");
			Entity shape = Models.CreateEntity(existing, "Class", "Shape");
			int choice = XMI11Import.getReplacementType();
			XMI11Import.setReplacementType(0);
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
						if (form is RenameDlg)
							form.DialogResult = DialogResult.Cancel;
				};
				timer.Start();
				try
				{
					XMI11Import.importXMI(new XMIImportData(target, file));
				}
				finally
				{
					XMI11Import.setReplacementType(choice);
				}
			}
			Assert.False(existing.isDeleted());
			Assert.Same(existing, shape.getParent());
			Assert.False(shape.isDeleted());
			Assert.Equal(new[] { "shapes" }, Children(target, "Package"));
		}

		// A message style with more fields after its sequence number, as other tools write it: the
		// messages take the numbers alone.
		[Fact]
		public void SequenceNumbersAreReadFromMessageStylesWithMoreFields()
		{
			Entity target = Project("Talk");
			XMI11Import.importXMI(new XMIImportData(target, Export(SampleModel(), 0)));
			Entity first = Child(Child(target, "Package", "shapes"), "Class", "Circle"), second = Child(Child(target, "Package", "shapes"), "Class", "Point");
			XMI11Import.addMessageReference(first, "Message, SQN= 2,Color=red,Font=Arial,");
			XMI11Import.addMessageReference(second, "Message, SQN= 1.2,Color=red,Font=Arial,");
			typeof(XMI11Import).GetMethod("setSequenceNumbers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
			Assert.Equal("2", first.getPropertyValue("SequenceNumber"));
			Assert.Equal("1.2", second.getPropertyValue("SequenceNumber"));
		}
	}
}
