/*
 * Runs chosen QA rules over a temporary project folder through the audit dialog, saves the
 * resulting pane, loads the saved report back through the load action, and compares the rows of
 * both panes. The constructor points the user's home setting at that folder, and Dispose closes
 * the project, restores the earlier setting and deletes the folder. Each test writes its sources,
 * calls SaveAndLoad, reduces the saved rows to a few columns, checks them, and checks that the
 * loaded rows equal the saved ones.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.QAui;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.QAui.QADialog;
using Xunit;

namespace Elrevia.Together.Tests.QAui
{
	/// <summary>
	/// A saved audit report loaded back into the results pane, started behind the licence check (the
	/// actions' CanApply refuses here): the rows at a file's first line, of C# and VB.NET files with
	/// and without usings or Imports, a C# class in no namespace too, also one that starts its file. The user's QA folder is the project folder.
	/// </summary>
	public class ReportLoadTests : IDisposable
	{
		/// <summary>
		/// A fresh name per instance, and xUnit builds one instance per test, so no two tests share
		/// a folder.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "qareport-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Read in a field initializer, which runs before the constructor body replaces the
		/// setting, so this keeps the value Dispose puts back.
		/// </summary>
		private readonly string m_home = PluginConfigAccess.getInstance().GetValue("user.home");

		public ReportLoadTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
			// A manager is built only when none exists yet, so one left in the process by an
			// earlier test stays in place; LastPane reads panes through
			// MessagePaneManager.Instance.
			if (MessagePaneManager.Instance == null)
				new Elrevia.Together.IDECoreImpl.MessagePane.MessagePaneManagerImpl(new global::MessagePaneProvider());
			PluginConfigAccess.getInstance().SetValue("user.home", m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			PluginConfigAccess.getInstance().SetValue("user.home", m_home);
			// Recursive, so the written sources and anything created beside them go too.
			Directory.Delete(m_folder, true);
		}

		private static string[][] Rows(AuditViewTable table)
		{
			// Find searches nested controls, and the first one named "list" is taken; indexing an
			// empty result throws.
			ListView list = (ListView)table.Controls.Find("list", true)[0];
			// One string array per row with one entry per column; the tests read column 0 as the
			// rule, 3 as the class scope or empty, 4 as the file path and 5 as the line.
			return list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
		}

		private static AuditViewTable LastPane()
		{
			IMessagePaneType type = QAManagerAccess.Manager.AuditType;
			// Takes the pane at index count minus one of the audit type; SaveAndLoad reads it
			// after the run and again after the load.
			return (AuditViewTable)((AuditTable)MessagePaneManager.Instance.GetPane(type, MessagePaneManager.Instance.GetSize(type) - 1)).Content;
		}

		// the rules named run on the project as the audit dialog starts them, the pane saved and the
		// report loaded back; answers the rows saved and the rows loaded
		internal static string[][][] SaveAndLoad(string projectFolder, params string[] ruleIds)
		{
			Entity project = HostSession.OpenProject(projectFolder);
			using (AuditsDialog dialog = new AuditsDialog(null, new ArrayList { project }, true))
			{
				dialog.Show();
				// Every folder node is unchecked and, within it, only rules whose registry Id is
				// among ruleIds are checked, so the run covers just the named rules; an id absent
				// from the tree selects nothing.
				foreach (TreeNode folder in ((TreeView)dialog.Controls.Find("pluginTree", true)[0]).Nodes)
				{
					folder.Checked = false;
					foreach (TreeNode rule in folder.Nodes)
						rule.Checked = ruleIds.Contains(((Elrevia.Together.QAui.Core.Registry.AuditItem)rule.Tag).Id);
				}
				((Button)dialog.Controls.Find("btn_Start", true)[0]).PerformClick();
				dialog.DialogResult = DialogResult.OK;
				dialog.Close();
				// The Runner is handed to RunQA only after Start was pressed and the dialog closed
				// with OK.
				QAManagerAccess.Manager.RunQA(dialog.Runner);
			}
			AuditViewTable table = LastPane();
			// Rows are read from this same pane at the end, so it stands for the saved side of the
			// comparison.
			table.OnSave();

			// The context is found by the project's $name property.
			ActionsAccess.ActionRegistry.GetAction("$qa_load_audit").PostApply(HostSession.Context(project.getPropertyValue("$name")));

			// Without a new pane LastPane would still return the saved one, and the equality
			// checks would pass however the load behaved.
			Assert.NotSame(table, LastPane());
			return new[] { Rows(table), Rows(LastPane()) };
		}

		[Fact]
		public void LoadedReportShowsTheFirstLineRowsOfCSharpFilesWithAndWithoutUsings()
		{
			File.WriteAllText(Path.Combine(m_folder, "Kennel.cs"), "using System;\nusing System.IO;\n\nnamespace Demo\n{\n    public class Kennel\n    {\n        public int Share(int dogs)\n        {\n            int none = 0;\n            return dogs / none;\n        }\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Calc.cs"), "namespace Demo\n{\n    public class Calc\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Global.cs"), "using System;\n\npublic class Global\n{\n}\n");

			string[][][] rows = SaveAndLoad(m_folder, "PFC", "DBZ");

			Assert.Equal(new[] { "Calc.cs PFC 1", "Global.cs PFC 1", "Kennel.cs DBZ 11", "Kennel.cs PFC 1" }, rows[0].Select(r => Path.GetFileName(r[4]) + " " + r[0] + " " + r[5]).OrderBy(r => r));
			// Deep equality, so the loaded pane must hold the same rows, in the same order, with
			// the same column texts.
			Assert.Equal(rows[0], rows[1]);
		}

		[Fact]
		public void LoadedReportKeepsTheFileAsTheScopeOfAFileRowWhereAClassStartsTheFile()
		{
			File.WriteAllText(Path.Combine(m_folder, "Loose.cs"), "class Loose\n{\n    int Div(int a) { return a / 0; }\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "One.cs"), "class One { int Div(int a) { return a / 0; } }");

			string[][][] rows = SaveAndLoad(m_folder, "PFC", "DBZ", "PJDC");

			Assert.Equal(new[] { "Loose.cs DBZ Loose 3", "Loose.cs PFC  1", "Loose.cs PJDC Loose 1", "Loose.cs PJDC Loose 3", "One.cs DBZ One 1", "One.cs PFC  1", "One.cs PJDC One 1", "One.cs PJDC One 1" }, rows[0].Select(r => Path.GetFileName(r[4]) + " " + r[0] + " " + r[3] + " " + r[5]).OrderBy(r => r, StringComparer.Ordinal));
			Assert.Equal(rows[0], rows[1]);
		}

		[Fact]
		public void LoadedReportShowsTheFirstLineRowsOfVisualBasicFilesWithAndWithoutImports()
		{
			// A bare SDK project element in a .vbproj file, placed in the folder beside the .vb
			// sources.
			File.WriteAllText(Path.Combine(m_folder, "Kennel.vbproj"), "<Project Sdk=\"Microsoft.NET.Sdk\" />\n");
			File.WriteAllText(Path.Combine(m_folder, "Kennel.vb"), "Namespace Demo\n    Public Class Kennel\n        Public Function Dogs() As Integer\n            Return 1\n        End Function\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_folder, "Dog.vb"), "Imports System\n\nNamespace Demo\n    Public Class Dog\n    End Class\nEnd Namespace\n");

			string[][][] rows = SaveAndLoad(m_folder, "PFC");

			Assert.Equal(new[] { "Dog.vb 1", "Kennel.vb 1" }, rows[0].Select(r => Path.GetFileName(r[4]) + " " + r[5]).OrderBy(r => r));
			Assert.Equal(rows[0], rows[1]);
		}
	}
}
