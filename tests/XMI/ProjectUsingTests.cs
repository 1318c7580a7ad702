using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's C# project of two namespaces opened by the start, exported to XMI in each variant and imported into new
	/// C# and VB.NET projects (export and import are behind the licence: the code they guard is called), the imported
	/// sources compiling.
	/// </summary>
	[Collection("Start")]
	public class ProjectUsingTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmiusing-" + Guid.NewGuid().ToString("N"));

		public ProjectUsingTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Zoo"));
			File.WriteAllText(Path.Combine(m_folder, "Zoo", "Animal.cs"), "namespace Zoo\n{\n\tpublic abstract class Animal\n\t{\n\t}\n\n\tpublic interface IFeed\n\t{\n\t}\n\n"
				+ "\tpublic class Dog : Animal\n\t{\n\t\tpublic Dog Next;\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Zoo", "Keeper.cs"), "using Zoo;\n\nnamespace Staff\n{\n\tpublic class Keeper\n\t{\n\t\tpublic Animal pens;\n\n"
				+ "\t\tpublic void Feed(Animal a)\n\t\t{\n\t\t}\n\n\t\tpublic Dog Make()\n\t\t{\n\t\t\treturn null;\n\t\t}\n\t}\n}\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_type_of_another_namespace_of_the_model_imported_from_XMI_gets_that_namespace_s_using_or_Imports_and_one_of_its_own_none()
		{
			for (int variant = 0; variant < 4; variant++)
			{
				string cs = RoundTripCompileTests.RoundTrip(m_folder, "Zoo", "Yard" + variant, false, variant), vb = RoundTripCompileTests.RoundTrip(m_folder, "Zoo", "Den" + variant, true, variant);
				Assert.Contains("using Zoo;", cs);
				Assert.Equal(cs.IndexOf("using Zoo;"), cs.LastIndexOf("using Zoo;"));
				Assert.Contains("Imports Zoo\n", vb);
				Assert.Equal(vb.IndexOf("Imports Zoo"), vb.LastIndexOf("Imports Zoo"));
			}
		}
	}
}
