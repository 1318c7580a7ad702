using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// Patterns on a C# project of a user's own opened by the start, each refused by the licence from
	/// the start and tried behind the check.
	/// </summary>
	[Collection("Start")]
	public class TempletAccessorUndoTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Zoo" + Guid.NewGuid().ToString("N"));

		public TempletAccessorUndoTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text == text)
					return node;
				TreeNode found = Find(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>Applies Observer on the element as the pattern wizard does behind the licence check: the pattern picked, its parameters typed, OK.</summary>
		private static void ApplyObserver(string element, string subject, string observer)
		{
			System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(HostSession.Context(element), Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Unused))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", field).GetValue(wizard);
				patterns.SelectedNode = Find(patterns.Nodes, "Observer");
				object grid = ((PropertyGrid)((Panel)wizard.GetType().GetField("pnlPatternProperties", field).GetValue(wizard)).Controls[0]).SelectedObject;
				TypeDescriptor.GetProperties(grid)["Subject"].SetValue(grid, subject);
				TypeDescriptor.GetProperties(grid)["Observer"].SetValue(grid, observer);
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
			}
		}

		/// <summary>The names of what the diagrams show and hold: nodes and pattern elements.</summary>
		private static string[] Shown()
		{
			System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
			foreach (ReferenceCollection diagram in ModelAccess.getInstance().Diagrams)
			{
				shown.AddRange(diagram.AllReferences.Cast<Reference>().Where(r => !r.isDeleted()).Select(r => r.getEntity().getName()));
				for (EntityEnumeration held = diagram.childEntities(); held.hasMoreElements(); )
					shown.Add(held.next().getName());
			}
			return shown.ToArray();
		}

		/// <summary>
		/// One undo through the IDE core's undo after Observer was applied takes back all it made, its
		/// Pattern element and that one's node too; applied again, it shows one pattern.
		/// </summary>
		[Fact]
		public void One_undo_takes_back_all_that_Observer_made()
		{
			File.WriteAllText(Path.Combine(m_folder, "Animal.cs"), "namespace Zoo\n{\n    public class Animal\n    {\n    }\n}\n");
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo";
			Assert.Equal("$create_by_pattern: disabled", HostSession.Run("$create_by_pattern", zoo));
			ApplyObserver(zoo, "Zebra", "IBird");
			Assert.Equal(new[] { "Observer" }, Shown().Where(n => n == "Observer"));

			((Elrevia.Together.InternalAPI.Undo.IUndoService)Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(Elrevia.Together.InternalAPI.Undo.IUndoService))).Undo();

			Assert.Equal(new[] { "Animal.cs" }, Directory.GetFiles(m_folder, "*.cs").Select(Path.GetFileName));
			Assert.Null(ModelAccess.getInstance().FindByName(zoo + ".Zebra"));
			Assert.Null(ModelAccess.getInstance().FindByName(zoo + ".IBird"));
			Assert.DoesNotContain(Shown(), n => n != "Animal");
			ApplyObserver(zoo, "Zebra", "IBird");
			Assert.Equal(new[] { "Observer" }, Shown().Where(n => n == "Observer"));
		}
	}
}
