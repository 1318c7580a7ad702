/*
 * Checks that changes made through patterns, an XMI import, stub creation and model edits in a C#
 * project reach its declarations, compile, and read back after reopening. The constructor writes
 * Shop.cs, holding an interface INotify with an event, an indexer and a method plus a class Order,
 * then starts the host and calls Reopen. Reopen only opens the folder again and keeps the stored
 * model. Find resolves paths directly under the project name, so paths in namespace Shop begin
 * with "Shop.". Errors compiles every .cs file against the core library and returns only errors.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// What the project's jobs set in a C# project's model reaches the declarations, the sources
	/// still compile, and the next start reads back what the model held.
	/// </summary>
	[Collection("Start")]
	public class WriterTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "writer-" + Guid.NewGuid().ToString("N"));
		private Entity m_project;

		public WriterTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n    public interface INotify\n    {\n        event System.EventHandler Changed;\n        string this[int i] { get; }\n        string Describe();\n    }\n\n"
				+ "    public class Order\n    {\n        public decimal Total()\n        {\n            return 0;\n        }\n    }\n}\n");
			HostSession.Start();
			// The first open goes through Reopen as well, so m_project is always the project
			// opened last.
			Reopen();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private string Name { get { return m_project.getName(); } }

		/// <summary>The next start: the model kept in the folder, the sources read again.</summary>
		private void Reopen()
		{
			m_project = HostSession.OpenProject(m_folder);
		}

		private Entity Find(string path)
		{
			// Gives null when the named element is not an Entity.
			return ModelAccess.getInstance().FindByName(Name + "." + path) as Entity;
		}

		private string Source(string file)
		{
			return File.ReadAllText(Path.Combine(m_folder, file)).Replace("\r", "");
		}

		/// <summary>The errors of compiling the project's sources as a library.</summary>
		private string[] Errors()
		{
			return Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Shop", Directory.GetFiles(m_folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		private int Links(string path, string metaclass)
		{
			// Counts children of any kind whose metaclass matches, not only links, so the same
			// helper also counts constructors.
			return Find(path).getChildEntities().Cast<Element>().Count(e => e.getUniqueName().getMetaclass() == metaclass);
		}

		/// <summary>Applies the pattern as its wizard's OK does, with the values typed into its grid.</summary>
		private static void Apply(string upid, Entity container, string parameter, string value)
		{
			IPattern pattern = PatternManagerAccess.Manager.GetPattern(upid);
			// The container is given to the pattern as the element's ID, and this must happen
			// before Prepare.
			pattern.GetProperties()["$container"] = container.getUniqueName().getID();
			// Prepare must succeed before "$ui" holds the PropertyGrid read on the next line.
			Assert.True(pattern.Prepare());
			object grid = ((System.Windows.Forms.PropertyGrid)pattern.GetProperties()["$ui"]).SelectedObject;
			// A null parameter skips the grid, leaving the pattern's own defaults.
			if (parameter != null)
				System.ComponentModel.TypeDescriptor.GetProperties(grid)[parameter].SetValue(grid, value);
			// Apply runs only if CanApply is true, and the test fails if either returns false.
			Assert.True(pattern.CanApply() && pattern.Apply());
		}

		[Fact]
		public void A_participant_added_to_a_pattern_is_written_with_the_interface_it_implements()
		{
			// Applying Observer to package Shop with subject Stock creates, among others,
			// IObserver and the diagram element PackageDiagram1.Observer used next.
			Apply("Observer", Find("Shop"), "Subject", "Stock");
			// The ConcreteObserver part is applied to that element and names the new participant
			// Display.
			Apply("Observer.ConcreteObserver", Find("Shop.PackageDiagram1.Observer"), "Name", "Display");
			Assert.Contains("public class Display : Shop.IObserver", Source("Display.cs"));
			Reopen();
			// After reopening, the interface is read back from the written text as ImplementsText
			// and as exactly one implementation link.
			Assert.Equal("Shop.IObserver", Find("Shop.Display").getPropertyValue("ImplementsText"));
			Assert.Equal(1, Links("Shop.Display", "Implementation Link"));
			Find("Shop.Display").setPropertyValue("ExtendsText", "Order");
			// A base class set through ExtendsText is written before the interface.
			Assert.Contains("public class Display : Order, Shop.IObserver", Source("Display.cs"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void A_participant_in_the_global_namespace_names_its_types_plainly()
		{
			// With the project root as container, the pattern's types are in the global namespace,
			// so the paths below have no "Shop.".
			Apply("Observer", m_project, "Subject", "Stock");
			Apply("Observer.ConcreteObserver", Find("PackageDiagram1.Observer"), "Name", "Display");
			string display = Source("Display.cs");
			Assert.Contains("public class Display : IObserver", display);
			// The subject type is written unqualified as Stock.
			Assert.Contains("Update(Stock subject)", display);
			Assert.Empty(Errors());
		}

		[Fact]
		public void An_xmi_import_writes_abstract_classes_and_operations_with_their_return_types()
		{
			string file = Path.Combine(m_folder, "zoo.xmi");
			// An XMI 1.1 model with an abstract class Animal. Its abstract operation Describe and
			// its ordinary operation Name each return the data type S.1 through a return
			// parameter.
			File.WriteAllText(file, "<XMI xmi.version='1.1' xmlns:UML='href://org.omg/UML/1.3'><XMI.content><UML:Model xmi.id='E.0' name='Zoo'><UML:Namespace.ownedElement>"
				+ "<UML:Class xmi.id='E.3' name='Animal' isAbstract='true'><UML:Classifier.feature><UML:Operation xmi.id='E.4' name='Describe' isAbstract='true'><UML:BehavioralFeature.parameter>"
				+ "<UML:Parameter xmi.id='D.1' name='Describe.Return' kind='return' type='S.1'/></UML:BehavioralFeature.parameter></UML:Operation>"
				+ "<UML:Operation xmi.id='E.5' name='Name'><UML:BehavioralFeature.parameter><UML:Parameter xmi.id='D.2' name='Name.Return' kind='return' type='S.1'/></UML:BehavioralFeature.parameter></UML:Operation>"
				+ "</UML:Classifier.feature></UML:Class><UML:DataType xmi.id='S.1' name='string'/></UML:Namespace.ownedElement></UML:Model></XMI.content></XMI>");
			Elrevia.Together.XMIExchange.util.XMI11Import.importXMI(new Elrevia.Together.XMIExchange.Wizards.XMIImportData(m_project, file));
			// The class's "$file" property names the file that was written for it.
			string animal = Source(Find("Animal").getPropertyValue("$file"));
			Assert.Contains("public abstract class Animal", animal);
			// An abstract operation is written with no body, ending in a semicolon.
			Assert.Contains("public abstract string Describe();", animal);
			Assert.Empty(Errors());
			Reopen();
			Assert.Equal(bool.TrueString, Find("Animal").getPropertyValue("$abstract"));
			// Describe's return type reads back as TypeName, while Name's is checked as
			// ReturnTypeName; both must be "string".
			Assert.Equal("string", Find("Animal.Describe").getPropertyValue("TypeName"));
			Assert.Equal("string", Find("Animal.Name").getPropertyValue("ReturnTypeName"));
		}

		[Fact]
		public void A_stub_implementation_of_an_interface_with_an_event_and_an_indexer_compiles()
		{
			// Basket claims INotify but has no members, and Reopen lets the model read it before
			// the stub is made.
			File.WriteAllText(Path.Combine(m_folder, "Basket.cs"), "namespace Shop\n{\n    public class Basket : INotify\n    {\n    }\n}\n");
			Reopen();
			Apply("Create stub", Find("Shop.Basket"), null, null);
			// The event is written as a field-like event, which compiles without accessors.
			Assert.Contains("public event System.EventHandler Changed;", Source("Basket.cs"));
			Assert.Empty(Errors());
			Reopen();
			// Non-link children are sorted by name: the event, the method, and the indexer, which
			// is named "this".
			Assert.Equal(new[] { "Changed", "Describe", "this" }, Find("Shop.Basket").getChildEntities().Cast<Element>().Where(e => !(e is Link)).Select(e => e.getName()).OrderBy(n => n).ToArray());
		}

		[Fact]
		public void An_operation_made_with_a_return_type_is_written_with_a_body_that_compiles()
		{
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			// A template giving only a return type, so the new operation takes its default name
			// Operation1.
			template.setPropertyValue("TypeName", "System.DateTime");
			Find("Shop.Order").createChildEntity("Operation", template);
			Find("Shop.Order.Total").setPropertyValue("$abstract", bool.TrueString);
			// Total is made abstract and then has the property cleared, while Order stays a
			// concrete class, so Total must end with a compilable body again.
			Find("Shop.Order.Total").setPropertyValue("$abstract", null);
			// The new operation is written with its return type, and the compile check shows its
			// body returns a value.
			Assert.Contains("public System.DateTime Operation1()", Source("Shop.cs"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void A_second_parameterless_constructor_is_refused()
		{
			Entity order = Find("Shop.Order");
			Assert.NotNull(order.createChildEntity("Constructor", null));
			// Once a parameterless constructor exists, a second one is refused.
			Assert.False(order.canCreateChildEntity("Constructor", null));
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			template.setPropertyValue("Params", "int number");
			// A constructor with an int parameter has a different signature, so it is allowed.
			Assert.NotNull(order.createChildEntity("Constructor", template));
			Assert.Empty(Errors());
			Reopen();
			// Both constructors are read back from the sources as Constructor children.
			Assert.Equal(2, Links("Shop.Order", "Constructor"));
		}

		[Fact]
		public void A_link_the_rules_of_its_ends_forbid_is_refused()
		{
			ReferenceCollection useCases = m_project.createChildReferenceCollection("Use Case Diagram", null);
			HostSession.Run("$create_actor", ModelAccess.QualifiedName(useCases));
			HostSession.Run("$create_usecase", ModelAccess.QualifiedName(useCases));
			// A generalization between an actor and a use case is refused in both directions.
			Assert.Equal("$create_generalization_link: disabled", HostSession.Run("$create_generalization_link", "Actor1", "UseCase1"));
			Assert.Equal("$create_generalization_link: disabled", HostSession.Run("$create_generalization_link", "UseCase1", "Actor1"));
			ReferenceCollection classes = Find("Shop").createChildReferenceCollection("Class Diagram", null);
			classes.addReference(Find("Shop.Order"), null);
			HostSession.Run("$create_note", ModelAccess.QualifiedName(classes));
			// A note and an object are placed on a class diagram next to Order to test links to
			// them.
			HostSession.Run("$create_object", ModelAccess.QualifiedName(classes));
			Assert.Equal("$create_generalization_link: disabled", HostSession.Run("$create_generalization_link", Name + ".Shop.Order", "Note1"));
			Assert.Equal("$create_dependency_link: disabled", HostSession.Run("$create_dependency_link", Name + ".Shop.Order", "Note1"));
			// A note link is refused to an object but allowed to a note, as the next line checks.
			Assert.Equal("$create_note_link: disabled", HostSession.Run("$create_note_link", Name + ".Shop.Order", "Object1"));
			Assert.Equal("$create_note_link: done", HostSession.Run("$create_note_link", Name + ".Shop.Order", "Note1"));
		}

		[Fact]
		public void A_generalization_drawn_from_a_class_to_an_interface_is_made_as_an_implementation()
		{
			ReferenceCollection diagram = Find("Shop").createChildReferenceCollection("Class Diagram", null);
			diagram.addReference(Find("Shop.Order"), null);
			diagram.addReference(Find("Shop.INotify"), null);
			// The action reports "done" even though what it makes is an implementation link, not a
			// generalization.
			Assert.Equal("$create_generalization_link: done", HostSession.Run("$create_generalization_link", Name + ".Shop.Order", Name + ".Shop.INotify"));
			Assert.Contains("public class Order : INotify", Source("Shop.cs"));
			// The diagram shows one Implementation Link, and after reopening the sources yield one
			// implementation link and no generalization.
			Assert.Equal(1, diagram.AllReferences.Cast<Element>().Count(r => r.getUniqueName().getMetaclass() == "Implementation Link"));
			Reopen();
			Assert.Equal(1, Links("Shop.Order", "Implementation Link"));
			Assert.Equal(0, Links("Shop.Order", "Generalization Link"));
		}
	}
}
