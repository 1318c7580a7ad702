/*
 * One test writes File13 into the temporary folder, opens an empty C# project there, and runs the
 * XMI 1.1 import on it. It then walks the resulting model by metaclass with Children, checking
 * that each end resolves to the very element its idref names. The constructor starts the host
 * session; Dispose closes the project and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.Wizards;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A UML 1.3 file of the user's own, imported into a project the start opens (the import is
	/// behind the licence: the import driver is called), whose references name their ends in typed
	/// tags: a realization's client and supplier, a message's sender and receiver.
	/// </summary>
	[Collection("Start")]
	public class RealizationTests : IDisposable
	{
		/// <summary>
		/// The "N" format gives 32 hex digits with no dashes, so each test instance works in a
		/// folder of its own.
		/// </summary>
		readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmireal-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The realization is a UML:Abstraction whose stereotype idref points to a 'realize'
		/// stereotype declared after it. Its client and supplier, like the message's sender and
		/// receiver, are nested tags named by element kind that hold only an xmi.idref. The
		/// SequenceDiagram is owned by the Zoo package and shows the two classifier roles.
		/// </summary>
		const string File13 = @"<?xml version='1.0' encoding='UTF-8'?>
<XMI xmi.version='1.1' xmlns:UML='org.omg.xmi.namespace.UML'>
 <XMI.header><XMI.metamodel xmi.name='UML' xmi.version='1.3'/></XMI.header>
 <XMI.content>
  <UML:Model xmi.id='m1' name='Model'>
   <UML:Namespace.ownedElement>
    <UML:Package xmi.id='p1' name='Zoo'>
     <UML:Namespace.ownedElement>
      <UML:Class xmi.id='c1' name='Dog' visibility='public'/>
      <UML:Interface xmi.id='i1' name='Pet' visibility='public'/>
      <UML:Abstraction xmi.id='r1' name='' visibility='public'>
       <UML:ModelElement.stereotype><UML:Stereotype xmi.idref='s1'/></UML:ModelElement.stereotype>
       <UML:Dependency.client><UML:Class xmi.idref='c1'/></UML:Dependency.client>
       <UML:Dependency.supplier><UML:Interface xmi.idref='i1'/></UML:Dependency.supplier>
      </UML:Abstraction>
      <UML:Stereotype xmi.id='s1' name='realize' baseClass='Abstraction'/>
      <UML:Collaboration xmi.id='k1' name='Feeding'>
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
     </UML:Namespace.ownedElement>
    </UML:Package>
   </UML:Namespace.ownedElement>
  </UML:Model>
  <UML:Diagram xmi.id='d1' name='Feeding' diagramType='SequenceDiagram'>
   <UML:Diagram.owner><Foundation.Core.ModelElement xmi.idref='p1'/></UML:Diagram.owner>
   <UML:Diagram.element>
    <UML:DiagramElement xmi.id='e1'><UML:PresentationElement.subject><Foundation.Core.ModelElement xmi.idref='o1'/></UML:PresentationElement.subject></UML:DiagramElement>
    <UML:DiagramElement xmi.id='e2'><UML:PresentationElement.subject><Foundation.Core.ModelElement xmi.idref='o2'/></UML:PresentationElement.subject></UML:DiagramElement>
   </UML:Diagram.element>
  </UML:Diagram>
 </XMI.content>
</XMI>";

		public RealizationTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		static Entity[] Children(Entity parent, string metaclass)
		{
			// Matches the metaclass string exactly and may return an empty array; callers use
			// Single, so anything other than one match fails the test.
			return parent.getChildEntities().Cast<Entity>().Where(e => e.getUniqueName().getMetaclass() == metaclass).ToArray();
		}

		// The ends come from the elements the idrefs name: the realization links Dog to Pet and the
		// message the keeper to the dog; no element is made of a reference tag.
		[Fact]
		public void Typed_reference_tags_name_the_ends_of_a_realization_and_a_message()
		{
			File.WriteAllText(Path.Combine(m_folder, "zoo.xml"), File13);
			Directory.CreateDirectory(Path.Combine(m_folder, "target"));
			File.WriteAllText(Path.Combine(m_folder, "target", "Target.csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\"/>");
			Entity project = HostSession.OpenProject(Path.Combine(m_folder, "target"));
			XMI11Import.importXMI(new XMIImportData(project, Path.Combine(m_folder, "zoo.xml")));

			// Exactly one package may be made: the file's Zoo.
			Entity zoo = Children(project, "Package").Single();
			Entity dog = Children(zoo, "Class").Single(), pet = Children(zoo, "Interface").Single();
			Assert.Equal(new[] { "Dog", "Pet" }, new[] { dog.getName(), pet.getName() });
			// The dependency link hangs under Dog, the client, and Assert.Same requires its
			// Destination to be the very Pet entity, not merely one of the same name.
			Assert.Same(pet, ((Link)Children(dog, "Dependency Link").Single()).Destination);
			// The sequence diagram comes in as an Interaction Diagram under Zoo, with its objects
			// in the file's order, keeper before dog.
			Entity[] objects = Children(Children(zoo, "Interaction Diagram").Single(), "Object");
			Assert.Equal(new[] { "keeper", "dog" }, objects.Select(o => o.getName()));
			// The message link sits under the keeper's single activation; its destination's parent
			// must be the dog object itself.
			Link feed = (Link)Children(Children(objects[0], "Activation").Single(), "Message Link").Single();
			Assert.Same(objects[1], feed.Destination.getParent());
		}
	}
}
