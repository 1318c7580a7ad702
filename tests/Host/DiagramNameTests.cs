using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Host
{
	/// <summary>A diagram named by its name in the start, where its package's default diagram shows it as a node of that name.</summary>
	[Collection("Start")]
	public class DiagramNameTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "park-" + Guid.NewGuid().ToString("N"));

		public DiagramNameTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Zoo"));
			File.WriteAllText(Path.Combine(m_folder, "Zoo", "Lion.cs"), "namespace Zoo\n{\n\tpublic class Animal { }\n\tpublic class Lion : Animal { }\n\tpublic class Keeper { }\n}\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>Links, shown as a node on Zoo's default diagram, is the class diagram by its name, acted on and drawn as by its path.</summary>
		[Fact]
		public void A_diagram_shown_on_the_default_diagram_is_named_by_its_name()
		{
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo";
			ReferenceCollection links = ((Entity)ModelAccess.getInstance().FindByName(zoo)).createChildReferenceCollection("Class Diagram", null);
			links.setPropertyValue("$name", "Links");
			foreach (string type in new[] { "Lion", "Keeper" })
				links.addReference((Entity)ModelAccess.getInstance().FindByName(zoo + "." + type), null);
			HostSession.Png(zoo + ".PackageDiagram1", Path.Combine(m_folder, "p1.png"));

			ReferenceCollection diagram;
			Assert.Same(links, HostSession.Subject("Links", out diagram));
			Assert.Same(links, diagram);
			HostSession.Png("Links", Path.Combine(m_folder, "p2.png"));
			HostSession.Png(zoo + ".Links", Path.Combine(m_folder, "p3.png"));
			Assert.Equal(File.ReadAllBytes(Path.Combine(m_folder, "p3.png")), File.ReadAllBytes(Path.Combine(m_folder, "p2.png")));
		}

		/// <summary>A model kept between starts whose nodes come after the elements they show in the model's table: each name the element, not a node.</summary>
		[Fact]
		public void A_name_is_the_element_in_a_kept_model()
		{
			File.WriteAllText(Path.Combine(m_folder, "Zoo", "Cub.cs"), "namespace Zoo.Inner\n{\n\tpublic class Cub { }\n\tpublic class Pen { }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Zoo", "Staff.cs"), "namespace Staff\n{\n\tpublic class Guard { }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "together.model"), string.Format(
				"416\t0\tPackage Diagram\tD\t$file=PackageDiagram1.txv\t$defaultDiagram=True\t$name=PackageDiagram1\n" +
				"417\t0\tPackage\t\t$qualified_name=Zoo\t$name=Zoo\n" +
				"418\t417\tPackage Diagram\tD\t$file=PackageDiagram1.txv\t$defaultDiagram=True\t$name=PackageDiagram1\n" +
				"419\t417\tPackage\t\t$qualified_name=Zoo.Inner\t$name=Inner\n" +
				"420\t419\tPackage Diagram\tD\t$file=PackageDiagram1.txv\t$defaultDiagram=True\t$name=PackageDiagram1\n" +
				"421\t419\tClass\t\t$offset=23\t$language=csharp\t$file={0}/Zoo/Cub.cs\tVisibility=public\t$qualified_name=Zoo.Inner.Cub\t$name=Cub\t$isSourceCode=True\tNamespace=Zoo.Inner\n" +
				"422\t419\tClass\t\t$offset=45\t$language=csharp\t$file={0}/Zoo/Cub.cs\tVisibility=public\t$qualified_name=Zoo.Inner.Pen\t$name=Pen\t$isSourceCode=True\tNamespace=Zoo.Inner\n" +
				"432\t419\tClass Diagram\tD\t$file=ClassDiagram1.txv\t$name=Pens\n" +
				"423\t417\tClass\t\t$offset=17\t$language=csharp\t$file={0}/Zoo/Lion.cs\tVisibility=public\t$qualified_name=Zoo.Animal\t$name=Animal\t$isSourceCode=True\tNamespace=Zoo\n" +
				"424\t417\tClass\t\t$offset=42\t$language=csharp\t$file={0}/Zoo/Lion.cs\tVisibility=public\t$qualified_name=Zoo.Lion\t$name=Lion\t$isSourceCode=True\tExtendsText=Animal\tNamespace=Zoo\n" +
				"429\t424\tGeneralization Link\t424:423\t$name=Generalization Link\t$isSourceCode=True\n" +
				"425\t417\tClass\t\t$offset=74\t$language=csharp\t$file={0}/Zoo/Lion.cs\tVisibility=public\t$qualified_name=Zoo.Keeper\t$name=Keeper\t$isSourceCode=True\tNamespace=Zoo\n" +
				"430\t417\tClass Diagram\tD\t$file=ClassDiagram1.txv\t$name=Keeper\n" +
				"434\t417\tUse Case Diagram\tD\t$file=UseCaseDiagram1.txv\t$name=Cases\n" +
				"426\t0\tPackage\t\t$qualified_name=Staff\t$name=Staff\n" +
				"427\t426\tPackage Diagram\tD\t$file=PackageDiagram1.txv\t$defaultDiagram=True\t$name=PackageDiagram1\n" +
				"428\t426\tClass\t\t$offset=19\t$language=csharp\t$file={0}/Zoo/Staff.cs\tVisibility=public\t$qualified_name=Staff.Guard\t$name=Guard\t$isSourceCode=True\tNamespace=Staff\n" +
				"435\t426\tClass Diagram\tD\t$file=ClassDiagram1.txv\t$name=Guards\n" +
				"457\t418\tPackage\tR419\tbounds=20,152,35,14\n" +
				"458\t418\tClass\tR423\tbounds=21,20,46,14\n" +
				"459\t418\tClass\tR424\tbounds=29,94,30,14\n" +
				"463\t459\tGeneralization Link\tR429\tLinkPoints=44,94,44,34\n" +
				"460\t418\tClass\tR425\tbounds=97,108,45,14\n" +
				"461\t418\tClass Diagram\tR430\tbounds=97,64,45,14\n" +
				"462\t418\tUse Case Diagram\tR434\tbounds=97,20,39,14\n" +
				"491\t420\tClass\tR421\tbounds=84,20,27,14\n" +
				"492\t420\tClass\tR422\tbounds=20,64,26,14\n" +
				"493\t420\tClass Diagram\tR432\tbounds=21,20,33,14\n" +
				"433\t432\tClass\tR421\tbounds=40,40,27,14\n" +
				"431\t430\tClass\tR424\tbounds=40,40,30,14\n" +
				"524\t427\tClass\tR428\tbounds=20,64,40,14\n" +
				"525\t427\tClass Diagram\tR435\tbounds=21,20,47,14\n" +
				"436\t435\tClass\tR428\tbounds=40,40,40,14\n" +
				"", m_folder));
			HostSession.OpenProject(m_folder);

			foreach (string name in new[] { "Pens", "Cases", "Guards" })
				Assert.IsAssignableFrom<ReferenceCollection>(ModelAccess.getInstance().FindByName(name));
			foreach (string name in new[] { "Lion", "Cub", "Guard" })
				Assert.IsNotAssignableFrom<Reference>(ModelAccess.getInstance().FindByName(name));
		}
	}
}
