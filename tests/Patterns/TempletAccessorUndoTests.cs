using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// Patterns on a C# or VB.NET project of a user's own opened by the start, each refused by the
	/// licence from the start and tried behind the check.
	/// </summary>
	[Collection("Start")]
	public class TempletAccessorUndoTests : IDisposable
	{
		private const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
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

		/// <summary>The context the start gives the action on the element, which the licence leaves disabled.</summary>
		private static ActionContext Refused(string actionId, string element)
		{
			ReferenceCollection diagram;
			Element subject = HostSession.Subject(element, out diagram);
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			ActionContext context = HostSession.Context(action, subject, diagram, null);
			Assert.Equal("disabled", HostSession.State(action, context));
			return context;
		}

		/// <summary>
		/// Behind the licence check: the type, shown on a new class diagram Board of its package, saved as a
		/// templet under the name typed, and the templet applied on Board; the templet then leaves the user's
		/// pattern registry.
		/// </summary>
		internal static void SaveAndApplyTemplet(string package, string type, string name)
		{
			ReferenceCollection board = ((Entity)ModelAccess.getInstance().FindByName(package)).createChildReferenceCollection("Class Diagram", null);
			board.setPropertyValue("$name", "Board");
			board.addReference((Entity)ModelAccess.getInstance().FindByName(package + "." + type), null);
			ActionContext saving = Refused("$save_as_template", package + ".Board." + type), applying = Refused("$create_by_pattern", package + ".Board");

			TemplateEditor editor;
			using (Form save = new Elrevia.Together.DesignPatterns.UI.Templet.CreateTempletWizard(saving))
			{
				save.Show();
				GridItem typed = ((PropertyGrid)save.GetType().GetField("pgGeneral", Field).GetValue(save)).SelectedGridItem;
				typed = typed.Parent.GridItems.Cast<GridItem>().Single(item => item.Label == "Name");
				typed.GetType().GetMethod("SetValue", Field).Invoke(typed, new object[] { name, null });
				((Button)save.GetType().GetField("btnSave", Field).GetValue(save)).PerformClick();
				Assert.Equal(DialogResult.OK, save.DialogResult);
				editor = (TemplateEditor)save.GetType().GetField("editor", Field).GetValue(save);
			}
			try
			{
				using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(applying, Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Class))
				{
					wizard.Show();
					TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", Field).GetValue(wizard);
					patterns.SelectedNode = PatternUndoTests.Find(patterns.Nodes, name);
					wizard.DialogResult = DialogResult.OK;
					wizard.Close();
				}
			}
			finally
			{
				File.Delete(editor.TemplatePath.Replace('\\', Path.DirectorySeparatorChar));
				PatternRegistry.GetShortcutRepository().Find(editor.GeneralData.Upid).Delete();
				PatternRegistry.GetShortcutRepository().Save();
			}
		}

		/// <summary>The names of what the diagrams of the package show or hold: nodes and pattern elements.</summary>
		private static string[] Shown(string package)
		{
			System.Collections.Generic.List<Entity> shown = new System.Collections.Generic.List<Entity>();
			foreach (ReferenceCollection diagram in ModelAccess.getInstance().Diagrams)
			{
				if (!ModelAccess.QualifiedName(diagram).StartsWith(package + "."))
					continue;
				shown.AddRange(diagram.AllReferences.Cast<Reference>().Where(r => !r.isDeleted()).Select(r => r.getEntity()));
				for (EntityEnumeration held = diagram.childEntities(); held.hasMoreElements(); )
					shown.Add(held.next());
			}
			return shown.Distinct().Select(e => e.getName()).ToArray();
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
			PatternUndoTests.ApplyObserver(zoo, "Zebra", "IBird");
			Assert.Equal(new[] { "Observer" }, Shown(zoo).Where(n => n == "Observer"));

			((Elrevia.Together.InternalAPI.Undo.IUndoService)Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(Elrevia.Together.InternalAPI.Undo.IUndoService))).Undo();

			Assert.Equal(new[] { "Animal.cs" }, Directory.GetFiles(m_folder, "*.cs").Select(Path.GetFileName));
			Assert.Null(ModelAccess.getInstance().FindByName(zoo + ".Zebra"));
			Assert.Null(ModelAccess.getInstance().FindByName(zoo + ".IBird"));
			Assert.DoesNotContain(Shown(zoo), n => n != "Animal");
			PatternUndoTests.ApplyObserver(zoo, "Zebra", "IBird");
			Assert.Equal(new[] { "Observer" }, Shown(zoo).Where(n => n == "Observer"));
		}

		/// <summary>
		/// A class with a read-only property saved as a templet (on a class diagram Board) and the
		/// templet applied there, both behind the licence check: the property comes back read-only (in C#
		/// with its get body), and the sources compile (C# and VB.NET).
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void A_templet_gives_a_property_the_accessors_it_was_saved_with(bool vb)
		{
			if (vb)
				File.WriteAllText(Path.Combine(m_folder, "Zoo.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, vb ? "Cow.vb" : "Cow.cs"), vb
				? "Namespace Zoo\n    Public Class Cow\n        Private mass As Double\n\n        Public ReadOnly Property Weight As Double\n            Get\n                Return mass\n            End Get\n        End Property\n    End Class\nEnd Namespace\n"
				: "namespace Zoo\n{\n    public class Cow\n    {\n        private double weight;\n\n        public double Weight { get { return weight; } }\n    }\n}\n");
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo";
			SaveAndApplyTemplet(zoo, "Cow", "CowTemplet" + (vb ? "Vb" : ""));

			string cow1 = File.ReadAllText(Path.Combine(m_folder, vb ? "Cow1.vb" : "Cow1.cs"));
			Assert.Matches(vb ? @"ReadOnly Property Weight As Double\s+Get\s+(.*\s+)?End Get\s+End Property" : @"public double Weight\s*\{\s*get\s*\{\s*return weight;\s*\}\s*\}", cow1);
			Assert.Empty(Sources.StructMoveTests.Errors(m_folder, vb));
		}
	}
}
