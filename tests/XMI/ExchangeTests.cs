using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.Wizards;
using Elrevia.Together.XMIExchange.util;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// XMI files of the user's own imported into C# projects the start opens (the import is behind
	/// the licence: the import driver is called), and the C# writer's modifiers.
	/// </summary>
	[Collection("Start")]
	public class ExchangeTests : IDisposable
	{
		readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmiexchange-" + Guid.NewGuid().ToString("N"));

		const string Head = @"<?xml version='1.0' encoding='UTF-8'?>
<XMI xmi.version='1.1' xmlns:UML='org.omg.xmi.namespace.UML'>
 <XMI.header><XMI.metamodel xmi.name='UML' xmi.version='1.3'/></XMI.header>
 <XMI.content>
  <UML:Model xmi.id='m1' name='Model'>
   <UML:Namespace.ownedElement>
";

		const string NoDiagrams = Head + @"    <UML:Class xmi.id='c1' name='Map' visibility='public'/>
    <UML:Package xmi.id='p1' name='Gates'>
     <UML:Namespace.ownedElement>
      <UML:Class xmi.id='c2' name='Gate' visibility='public'/>
     </UML:Namespace.ownedElement>
    </UML:Package>
    <UML:Actor xmi.id='a1' name='Visitor' visibility='public'/>
    <UML:UseCase xmi.id='u1' name='Enter' visibility='public'/>
    <UML:Association xmi.id='s1' name=''>
     <UML:Association.connection>
      <UML:AssociationEnd xmi.id='e1' type='a1'/>
      <UML:AssociationEnd xmi.id='e2' type='u1'/>
     </UML:Association.connection>
    </UML:Association>
   </UML:Namespace.ownedElement>
  </UML:Model>
 </XMI.content>
</XMI>";

		// Diagrams whose owner and subjects name a package, the model and a class in typed tags.
		const string TypedIdrefs = Head + @"    <UML:Package xmi.id='p1' name='Sales'>
     <UML:Namespace.ownedElement>
      <UML:Class xmi.id='c1' name='Order' visibility='public'/>
     </UML:Namespace.ownedElement>
    </UML:Package>
   </UML:Namespace.ownedElement>
  </UML:Model>
  <UML:Diagram xmi.id='d1' name='PackageDiagram1' diagramType='PackageDiagram'>
   <UML:Diagram.owner><UML:Package xmi.idref='p1'/></UML:Diagram.owner>
   <UML:Diagram.element>
    <UML:DiagramElement xmi.id='x1'><UML:PresentationElement.subject><UML:Class xmi.idref='c1'/></UML:PresentationElement.subject></UML:DiagramElement>
   </UML:Diagram.element>
  </UML:Diagram>
  <UML:Diagram xmi.id='d2' name='PackageDiagram1' diagramType='PackageDiagram'>
   <UML:Diagram.owner><UML:Model xmi.idref='m1'/></UML:Diagram.owner>
   <UML:Diagram.element>
    <UML:DiagramElement xmi.id='x2'><UML:PresentationElement.subject><UML:Package xmi.idref='p1'/></UML:PresentationElement.subject></UML:DiagramElement>
   </UML:Diagram.element>
  </UML:Diagram>
 </XMI.content>
</XMI>";

		// A collaboration whose sequence diagram is not in the file, and a class read after its message.
		const string MessageWithoutDiagram = Head + @"    <UML:Collaboration xmi.id='k1' name='Feeding'>
     <UML:Namespace.ownedElement>
      <UML:ClassifierRole xmi.id='o1' name='keeper'/>
      <UML:ClassifierRole xmi.id='o2' name='dog'/>
     </UML:Namespace.ownedElement>
     <UML:Collaboration.interaction>
      <UML:Interaction xmi.id='n1' name='Feeding'>
       <UML:Interaction.message>
        <UML:Message xmi.id='x1' name='feed'>
         <UML:Message.sender><UML:ClassifierRole xmi.idref='o1'/></UML:Message.sender>
         <UML:Message.receiver><UML:ClassifierRole xmi.idref='o2'/></UML:Message.receiver>
        </UML:Message>
       </UML:Interaction.message>
      </UML:Interaction>
     </UML:Collaboration.interaction>
    </UML:Collaboration>
    <UML:Class xmi.id='c1' name='Dog' visibility='public'/>
    <UML:Interface xmi.id='i1' name='Pet' visibility='public'/>
    <UML:Dependency xmi.id='r1' name='' client='c1' supplier='i1'/>
   </UML:Namespace.ownedElement>
  </UML:Model>
 </XMI.content>
</XMI>";

		public ExchangeTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>A C# project of the folder's name holding the sources given (name, text), opened as the start opens it.</summary>
		Entity Project(string name, params string[] sources)
		{
			HostSession.CloseProject();
			string folder = Path.Combine(m_folder, name);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, name + ".csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\"/>");
			for (int i = 0; i < sources.Length; i += 2)
				File.WriteAllText(Path.Combine(folder, sources[i]), sources[i + 1]);
			return HostSession.OpenProject(folder);
		}

		/// <summary>A new project with the XMI text imported into it.</summary>
		Entity Imported(string name, string xmi)
		{
			string file = Path.Combine(m_folder, name + ".xmi");
			File.WriteAllText(file, xmi);
			Entity project = Project(name);
			XMI11Import.importXMI(new XMIImportData(project, file));
			return project;
		}

		static Entity Child(Entity parent, string name)
		{
			return parent.getChildEntities().Cast<Entity>().Single(e => e.getName() == name);
		}

		static Entity[] Children(Entity parent, string metaclass)
		{
			return parent.getChildEntities().Cast<Entity>().Where(e => e.getUniqueName().getMetaclass() == metaclass).ToArray();
		}

		static string[] Errors(string folder)
		{
			return Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Park", Directory.GetFiles(folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity != Microsoft.CodeAnalysis.DiagnosticSeverity.Hidden).Select(d => d.ToString()).ToArray();
		}

		// The association between the actor and the use case is drawn, with them, on the project's
		// default diagram the file without diagrams is drawn on.
		[Fact]
		public void An_association_a_file_without_diagrams_holds_is_drawn_on_the_default_diagram()
		{
			Entity project = Imported("Park", NoDiagrams);
			HostSession.Png(project.getName() + ".PackageDiagram1", Path.Combine(m_folder, "park.png"));

			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(Child(project, "PackageDiagram1").getUniqueName().getID());
			IDiagramLink association = ((DiagramService)view.DiagramService).AllElements.OfType<IDiagramLink>().Single();
			Assert.Equal("Association Link", association.Metaclass);
			Assert.NotNull(association.LinkShape);
		}

		// Typed tags in a diagram's owner and its elements' subjects name the elements: nothing is
		// made of them, and the class and the package are shown on their diagrams.
		[Fact]
		public void Typed_idrefs_of_a_diagram_owner_and_subjects_name_the_package_model_and_class()
		{
			Entity project = Imported("Shop", TypedIdrefs);

			Entity sales = Children(project, "Package").Single();
			Assert.Equal(new[] { "Order" }, Children(sales, "Class").Select(c => c.getName()));
			Assert.Equal(new[] { "Sales" }, Children(project, "Package").Select(p => p.getName()));
			Assert.Empty(Children(project, "Class"));
			Func<Entity, Entity[]> shown = d => ((ReferenceCollection)d).AllReferences.Cast<Reference>().Select(r => r.getEntity()).ToArray();
			Assert.Contains(Child(sales, "Order"), shown(Child(sales, "PackageDiagram1")));
			Assert.Contains(sales, shown(Child(project, "PackageDiagram1")));
		}

		// The message between the objects is made though no diagram holds them, and the import goes
		// on to the dependency read after it.
		[Fact]
		public void A_message_of_a_collaboration_whose_diagram_is_not_in_the_file_is_imported()
		{
			Entity project = Imported("Kennel", MessageWithoutDiagram);

			Entity keeper = Child(project, "keeper"), dog = Child(project, "dog");
			Link feed = (Link)Children(Children(keeper, "Activation").Single(), "Message Link").Single();
			Assert.Same(dog, feed.Destination.getParent());
			Assert.Equal("1", feed.getPropertyValue("ChainNumber"));
			Assert.Same(Child(project, "Pet"), ((Link)Children(Child(project, "Dog"), "Dependency Link").Single()).Destination);
		}

		// Each imported class lies in a file named after it, as a class made in the model does, and
		// the sources compile.
		[Fact]
		public void Imported_classes_lie_in_files_named_after_them()
		{
			Entity project = Imported("Atlas", NoDiagrams);

			string folder = project.getPropertyValue("$path");
			Assert.Equal(Path.Combine(folder, "Map.cs"), Child(project, "Map").getPropertyValue("$file"));
			Assert.Equal(Path.Combine(folder, "Gate.cs"), Child(Child(project, "Gates"), "Gate").getPropertyValue("$file"));
			Assert.False(File.Exists(Path.Combine(folder, "Class1.cs")));
			Assert.Empty(Errors(folder));
		}

		// Override set on a virtual method takes the place of virtual, New set on a field writes
		// new; the sources compile without a warning.
		[Fact]
		public void Override_replaces_virtual_and_new_is_written()
		{
			Entity farm = Project("Farm", "Beast.cs", "namespace Farm\n{\n\tpublic class Beast\n\t{\n\t\tpublic int legs;\n\t\tpublic virtual int Legs()\n\t\t{\n\t\t\treturn 0;\n\t\t}\n\t}\n\tpublic class Cow : Beast\n\t{\n\t\tpublic int legs;\n\t\tpublic virtual int Legs()\n\t\t{\n\t\t\treturn 4;\n\t\t}\n\t}\n}\n");
			Entity cow = Child(Child(farm, "Farm"), "Cow");
			Child(cow, "Legs").setPropertyValue("Override", "True");
			Child(cow, "legs").setPropertyValue("New", "True");

			string text = File.ReadAllText(Path.Combine(farm.getPropertyValue("$path"), "Beast.cs"));
			Assert.Contains("\t\tpublic new int legs;\n\t\tpublic override int Legs()\n", text);
			Assert.Empty(Errors(farm.getPropertyValue("$path")));
		}
	}
}
