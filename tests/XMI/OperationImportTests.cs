using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's C# class with overloaded methods (a parameterless one among them) and a private method and a
	/// protected constructor, opened by the start, exported to XMI and imported into a new project (behind the
	/// licence: the code it guards is called): each overload comes back with its own parameters, and each member
	/// with its visibility, the sources compiling.
	/// </summary>
	[Collection("Start")]
	public class OperationImportTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmiop-" + Guid.NewGuid().ToString("N"));

		public OperationImportTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Press"));
			File.WriteAllText(Path.Combine(m_folder, "Press", "Printer.cs"), "namespace Press\n{\n\tpublic class Printer\n\t{\n\t\tprotected Printer(int copies)\n\t\t{\n\t\t}\n\n"
				+ "\t\tpublic void Print(int n)\n\t\t{\n\t\t}\n\n\t\tpublic void Print(string s)\n\t\t{\n\t\t}\n\n\t\tpublic void Print(string s, int copies)\n\t\t{\n\t\t}\n\n"
				+ "\t\tpublic int Print()\n\t\t{\n\t\t\treturn 0;\n\t\t}\n\n\t\tprivate void Lock()\n\t\t{\n\t\t}\n\t}\n}\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void Overloaded_methods_and_visibilities_are_imported_from_XMI()
		{
			string cs = RoundTripCompileTests.RoundTrip(m_folder, "Press", "Shop", false, 0);
			foreach (string method in new[] { "public void Print(int n)\n", "public void Print(string s)\n", "public void Print(string s, int copies)\n", "public int Print()\n" })
				Assert.Contains(method, cs);
			Assert.Contains("\t\tprivate void Lock()\n", cs);
			Assert.Contains("\t\tprotected internal Printer(int copies)\n", cs);
		}
	}
}
