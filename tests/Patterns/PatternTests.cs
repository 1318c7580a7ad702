using System;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>Design patterns applied as the pattern actions apply them, past the licence check that guards those actions.</summary>
	[Collection("Start")]
	public class PatternTests
	{
		public PatternTests()
		{
			if (ModuleManagerAccess.Manager.FindModule("Module.DesignPatterns.Model") == null)
			{
				if (Elrevia.Together.InternalAPI.License.LicenseManagerAccess.LicenseManager == null)
					Elrevia.Together.License.LicenseSetup.Setup();
				Type plugin = typeof(Elrevia.Together.DesignPatterns.PatternModule).Assembly.GetType("PatternPlugin");
				((ITogetherPlugin)Activator.CreateInstance(plugin, true)).OnLoad();
			}
		}

		private static Entity Child(Entity parent, string metaclass, string name)
		{
			Entity child = parent.createChildEntity(metaclass, null);
			child.setPropertyValue("$name", name);
			child.setPropertyValue("Namespace", "Shapes");
			child.setPropertyValue("$language", "csharp");
			return child;
		}

		[Fact]
		public void CreateStubImplementsTheInterfaceOperations()
		{
			Entity project = ModelAccess.getInstance().CreateProject("Patterns" + Guid.NewGuid().ToString("N"), "csharp", System.IO.Path.GetTempPath());
			Entity shape = Child(project, "Interface", "IShape");
			Entity area = Child(shape, "Operation", "Area");
			area.setPropertyValue("TypeName", "double");
			Entity square = Child(project, "Class", "Square");
			square.setPropertyValue("ImplementsText", "IShape");
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			template.setObjectPropertyValue("Source", square);
			template.setObjectPropertyValue("Destination", shape);
			square.createChildEntity("Implementation Link", template);

			IPattern stubPattern = PatternManagerAccess.Manager.GetPattern("Create stub");
			stubPattern.GetProperties()["$container"] = square.getUniqueName().getID();
			Assert.True(stubPattern.Prepare());
			stubPattern.GetProperties()["$container"] = square.getUniqueName().getID();
			Assert.True(stubPattern.CanApply());
			stubPattern.Apply();

			Entity stub = null;
			EntityEnumeration children = square.childEntities();
			while (children.hasMoreElements())
			{
				Entity e = children.next();
				if (e.getUniqueName().getMetaclass() == "Operation")
					stub = e;
			}
			Assert.NotNull(stub);
			Assert.Equal("Area", stub.getPropertyValue("$name"));
			Assert.Equal("double", stub.getPropertyValue("TypeName"));
		}
	}
}
