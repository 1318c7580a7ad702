using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>A user's VB.NET enum values copied and cut into another enum from the program's start, the sources compiling after it and as before the cut after one undo.</summary>
	[Collection("Start")]
	public class VbEnumPasteTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "vbenumpaste-" + Guid.NewGuid().ToString("N"));

		public VbEnumPasteTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "vbe.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Shop.vb"), "Namespace Shop\n    Public Enum Size\n        Small = 1\n        Big = 5\n        Both = Big Or 2\n    End Enum\n\n    Public Enum Tone\n        Low = 2\n    End Enum\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void An_enum_value_copied_or_cut_into_another_enum_keeps_its_value()
		{
			string shop = HostSession.OpenProject(m_folder).getName() + ".Shop.", file = Path.Combine(m_folder, "Shop.vb");
			HostSession.Run("$copy", shop + "Size.Big");
			Assert.Equal("$paste: done (" + shop + "Tone.Big)", HostSession.Run("$paste", shop + "Tone"));
			// A value naming other values goes by its name alone, as they are not there.
			HostSession.Run("$copy", shop + "Size.Both");
			HostSession.Run("$paste", shop + "Tone");
			string before = File.ReadAllText(file);
			HostSession.Run("$cut", shop + "Size.Small");
			Assert.Equal("$paste: done", HostSession.Run("$paste", shop + "Tone"));
			Assert.Matches(@"Enum Size\s*Big = 5\s*Both = Big Or 2\s*End Enum", File.ReadAllText(file));
			Assert.Matches(@"Enum Tone\s*Low = 2\s*Big = 5\s*Both\s*Small = 1\s*End Enum", File.ReadAllText(file));
			Assert.Empty(StructMoveTests.Errors(m_folder, true));
			((IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService))).Undo();
			Assert.Equal(before, File.ReadAllText(file));
		}
	}
}
