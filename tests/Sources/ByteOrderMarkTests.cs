/*
 * Writes a C# source with a UTF-8 byte order mark and CRLF lines into a fresh temporary folder,
 * starts the host, then renames a method through the model and undoes the rename. The test checks
 * that the mark survives the rename and that a single undo restores every byte. xUnit builds a new
 * instance for each test, so the constructor and Dispose bracket each test, and the folder is
 * deleted after the project is closed.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>A user's source file written with a byte order mark, as Visual Studio writes it, edited from the program's start.</summary>
	[Collection("Start")]
	public class ByteOrderMarkTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "bom-" + Guid.NewGuid().ToString("N"));

		public ByteOrderMarkTests()
		{
			Directory.CreateDirectory(m_folder);
			// UTF8Encoding(true) writes the mark as a preamble, so the file starts with EF BB BF
			// before any text.
			File.WriteAllText(Path.Combine(m_folder, "Zoo.cs"), "namespace Zoo\r\n{\r\n    public class Dog\r\n    {\r\n        public void Bark() { }\r\n    }\r\n}\r\n", new System.Text.UTF8Encoding(true));
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_method_renamed_keeps_its_files_byte_order_mark_and_one_undo_gives_the_file_back_byte_identical()
		{
			string file = Path.Combine(m_folder, "Zoo.cs");
			byte[] before = File.ReadAllBytes(file);
			Assert.True(NameRuleTests.Rename(HostSession.OpenProject(m_folder).getName() + ".Zoo.Dog.Bark", "Growl"));
			byte[] renamed = File.ReadAllBytes(file);
			// The rewritten file must still begin with the same three mark bytes the encoding
			// wrote.
			Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, renamed.Take(3));
			Assert.Contains("public void Growl()", File.ReadAllText(file));
			((IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService))).Undo();
			// The bytes read before the rename are the reference, so one undo has to bring back
			// both the mark and the CRLF lines.
			Assert.Equal(before, File.ReadAllBytes(file));
		}
	}
}
