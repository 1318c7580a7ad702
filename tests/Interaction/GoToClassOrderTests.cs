/*
 * Builds a throwaway project from an empty csproj and Shop.cs, opens it in the host session, and
 * creates a sequence diagram under the Shop namespace. The diagram's qualified name is kept as the
 * prefix the tests use to name objects such as Object1 and activations such as
 * Object2.Activation1. One test binds an object to a class and checks where go-to-class leaves the
 * editor. The other draws two messages from one activation and checks that the first activation
 * keeps its position. Dispose closes the project before deleting the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// A sequence diagram of a user's C# project from the start, made behind the licence check: Go To
	/// Class on an object bound to a class, and a second message drawn from an activation that sends
	/// the first. Namespace Shop holds Order.
	/// </summary>
	[Collection("Start")]
	public class GoToClassOrderTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own folder and no files
		/// are shared between runs.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "gotoclass-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;
		private readonly string m_diagram;

		public GoToClassOrderTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Proj.csproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"), "namespace Shop\n{\n    public class Order\n    {\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
			ReferenceCollection none;
			// Subject fills the out collection, which is passed on to Context as its diagram
			// argument.
			Element shop = HostSession.Subject(m_project.getName() + ".Shop", out none);
			IAction create = ActionsAccess.ActionRegistry.GetAction("$create_sequence_diagram");
			ActionContext context = HostSession.Context(create, shop, none, null);
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			Assert.False(create.CanApply(context));
			Assert.True(create.Apply(context));
			// The new diagram is taken to be the last ReferenceCollection among Shop's children,
			// so any diagram already there must come before it.
			m_diagram = ModelAccess.QualifiedName(((Entity)shop).getChildEntities().Cast<Element>().Last(e => e is ReferenceCollection));
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void Go_to_class_opens_the_class_of_an_object_at_its_declaration()
		{
			HostSession.Run("$create_object", m_diagram);
			IAction list = ActionsAccess.ActionRegistry.GetAction("$diagram.interaction.choose_class_dynamic");
			// The entry to run is named by the action id followed by its private _actionCounter
			// plus one; with a counter of 0 the name ends in "1".
			string entry = "$diagram.interaction.choose_class_dynamic" + ((int)list.GetType().GetField("_actionCounter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list) + 1);
			Assert.Equal(entry + ": done", HostSession.Run(entry, m_diagram + ".Object1"));
			Assert.Equal("$diagram.interaction.go_to_class: done", HostSession.Run("$diagram.interaction.go_to_class", m_diagram + ".Object1"));
			EnvDTE.Document document = HostSession.Dte.ActiveDocument;
			Assert.NotNull(document);
			Assert.Equal(Path.Combine(m_folder, "Shop.cs"), document.FullName);
			// AbsoluteCharOffset counts from 1, hence the -1 to index the file text; from the
			// selection's top, with leading whitespace trimmed, the text must begin with the
			// declaration.
			Assert.StartsWith("public class Order", File.ReadAllText(document.FullName).Substring(((EnvDTE.TextSelection)document.Selection).TopPoint.AbsoluteCharOffset - 1).TrimStart());
		}

		[Fact]
		public void Second_message_from_an_activation_leaves_the_first_where_it_was_drawn()
		{
			foreach (int i in new[] { 1, 2, 3 })
				HostSession.Run("$create_object", m_diagram);
			// This message gives Object2 its first activation, Activation1.
			HostSession.Run("$diagram.interaction.tbx.create_message_link", m_diagram + ".Object2", m_diagram + ".Object1");
			Entity first = (Entity)ModelAccess.getInstance().FindByName(m_diagram + ".Object2.Activation1");
			// Each call looks up the diagram and the activation's reference again, opens the view
			// and returns the Y of the activation's display box.
			Func<int> top = () => DiagramManagerAccess.Manager.openDiagram(((ReferenceCollection)ModelAccess.getInstance().FindByName(m_diagram)).getUniqueName().getID())
				.DiagramService.getDiagramElement(((ReferenceCollection)ModelAccess.getInstance().FindByName(m_diagram)).FindReferenceForOrigin(first).getUniqueName().getID()).Shape.DisplayBox.Y;
			int before = top();
			Assert.Equal("$diagram.interaction.tbx.create_message_link: done", HostSession.Run("$diagram.interaction.tbx.create_message_link", m_diagram + ".Object2.Activation1", m_diagram + ".Object3"));
			Assert.Equal(before, top());
			// Collects the Message Link children of every activation of Object2, which is the
			// parent of the first activation.
			Link[] messages = ((Entity)first.getParent()).getChildEntities().OfType<Entity>().SelectMany(a => a.getChildEntities().OfType<Link>()).Where(l => l.getUniqueName().getMetaclass() == "Message Link").ToArray();
			// Source_Order numbers the two messages in the order they were drawn.
			Assert.Equal(new[] { "1", "2" }, messages.Select(m => m.getPropertyValue("Source_Order")).ToArray());
		}
	}
}
