/*
 * Checks that generated documentation shows a doc comment's paramref, see (with and without inner
 * text) and c elements as the plain names or text they give. The test writes one class into a
 * subfolder of a fresh temporary root, starts the host session, and generates the whole project's
 * documentation through DocCommentTests.Generate. It then searches the class's page for the
 * sentence. Dispose closes the project, restores the working directory and deletes the root.
 */
using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.GenDoc
{
	/// <summary>A doc comment's see, paramref and c read in the documentation as the names they give.</summary>
	[Collection("Start")]
	public class CrefTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "cref-" + Guid.NewGuid().ToString("N"));
		private readonly string m_directory = Directory.GetCurrentDirectory();

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_member_page_shows_the_names_a_doc_comment_refers_to()
		{
			string folder = Path.Combine(m_folder, "Shop");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Shelf.cs"), "/// <summary>A shelf.</summary>\npublic class Shelf\n{\n    /// <summary>Puts <paramref name=\"count\"/> items on the <see cref=\"Shelf\"/>, as <c>Take</c> takes them off <see cref=\"Shelf\">this shelf</see>.</summary>\n    /// <param name=\"count\">How many.</param>\n    public void Put(int count) { }\n}\n");
			HostSession.Start();
			string page = File.ReadAllText(Path.Combine(DocCommentTests.Generate(folder, Path.Combine(m_folder, "out")), "Shelf.html"));
			Assert.Contains("Puts count items on the Shelf, as Take takes them off this shelf.", page);
		}
	}
}
