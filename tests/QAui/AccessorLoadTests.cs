using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Xunit;

namespace Elrevia.Together.Tests.QAui
{
	/// <summary>
	/// Findings inside property and indexer accessors, beside those of a field, a constructor and a
	/// method, saved and loaded back, started behind the licence check as ReportLoadTests does.
	/// </summary>
	public class AccessorLoadTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "qaaccessor-" + Guid.NewGuid().ToString("N"));
		private readonly string m_home = PluginConfigAccess.getInstance().GetValue("user.home");

		public AccessorLoadTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
			if (MessagePaneManager.Instance == null)
				new Elrevia.Together.IDECoreImpl.MessagePane.MessagePaneManagerImpl(new global::MessagePaneProvider());
			PluginConfigAccess.getInstance().SetValue("user.home", m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			PluginConfigAccess.getInstance().SetValue("user.home", m_home);
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void Loaded_rows_inside_accessors_keep_their_class()
		{
			File.WriteAllText(Path.Combine(m_folder, "Holder.cs"), "public class Holder\n{\n    int[] data = new int[3];\n    public int Prop { get { return 10 / 1 + data[0]; } }\n    public int Prop2 { get { return data[1] * 17; } set { data[2] = value * 19; } }\n    public int this[int i] { get { return data[i] * 23; } }\n    public Holder() { data[2] = 41; }\n    public int M() { return data[0] * 29; }\n}\n");

			string[][][] rows = ReportLoadTests.SaveAndLoad(m_folder, "NLC");

			Assert.Equal(new[] { "Holder 3", "Holder 4", "Holder 5", "Holder 6", "Holder 7", "Holder 8" }, rows[0].Select(r => r[3] + " " + r[5]).Distinct().OrderBy(r => r));
			Assert.Equal(rows[0], rows[1]);
		}
	}
}
