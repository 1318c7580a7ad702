using System;
using System.Drawing;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>The VB.NET module's elements and performers in a VB.NET project of the started program.</summary>
	[Collection("Start")]
	public class VbNetTests
	{
		private readonly Entity m_project;

		public VbNetTests()
		{
			Elrevia.Stubs.Host.HostSession.Start();
			m_project = ModelAccess.getInstance().CreateProject("Vb" + Guid.NewGuid().ToString("N"), "vbnet", System.IO.Path.GetTempPath());
		}

		[Fact]
		public void ModuleIsCreatedOnlyWithoutRootNamespaceAndDrawnAsAModule()
		{
			IAction create = ActionsAccess.ActionRegistry.GetAction("$create_module");
			ActionContext context = new ActionContext(ActionUseArea.TREE_MODEL, m_project);
			m_project.setPropertyValue("rootNamespace", "Acme");
			Assert.False(create.CanApply(context));
			m_project.setPropertyValue("rootNamespace", "");
			Assert.True(create.Apply(context));
			Entity module = (Entity)context.GetParameter("$created");
			Assert.Equal("Module", module.getPropertyValue("$metaclass"));

			ReferenceCollection diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			Reference shown = diagram.addReference(module, null);
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			IDiagramElement element = view.DiagramService.getDiagramElement(shown.getUniqueName().getID());
			Assert.Equal("ModuleTopShape", element.Shape.GetType().Name);
			Rectangle box = element.Shape.DisplayBox;
			using (Bitmap png = ((DiagramView)view).render())
				Assert.NotEqual(Color.White.ToArgb(), png.GetPixel(box.X, box.Y + box.Height / 2).ToArgb());
		}

		[Fact]
		public void AttributePerformerRefusesWithEventsWithoutSourceAndKeepsItsName()
		{
			Entity module = m_project.createChildEntity("Module", null);
			Entity field = module.createChildEntity("Attribute", null);
			field.setPropertyValue("$withevents", "True");
			Assert.Null(field.getPropertyValue("$withevents"));
			Assert.False(field.canSetPropertyValue("$withevents", "True"));
			field.setPropertyValue("$name", "count");
			Assert.Equal("count", field.getName());
		}
	}
}
