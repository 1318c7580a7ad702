using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// Jobs a user runs on a C# project of his own opened by the start, each refused by the licence
	/// from the start and tried behind the check.
	/// </summary>
	[Collection("Start")]
	public class UserPatternTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Billing" + Guid.NewGuid().ToString("N"));

		public UserPatternTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Billing.cs"), "namespace Shop\n{\n    public class Invoice\n    {\n"
				+ "        public Invoice Add(int n) { return this; }\n    }\n\n    public class Billing\n    {\n"
				+ "        public void Bill(Invoice i)\n        {\n            i.Add(1).Add(2);\n        }\n    }\n}\n");
			HostSession.Start();
			HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private static Entity Child(Entity parent, string metaclass)
		{
			return parent.getChildEntities().Cast<Entity>().First(e => e.getUniqueName().getMetaclass() == metaclass);
		}

		/// <summary>The sequence diagram generated from Billing.Bill: the call a chained call is made on comes first.</summary>
		[Fact]
		public void SequenceDiagramOfAChainedCallShowsBothCallsInOrder()
		{
			IActionContext context = HostSession.Context(Path.GetFileName(m_folder) + ".Shop.Billing.Bill");
			IAction action = ActionsAccess.ActionRegistry.GetAction("Sdr.GenerateSequenceDiagram");
			Assert.False(action.CanApply(context));
			Assert.True(Interaction.SdrTests.Answering(() => action.Apply(context), form => (Button)form.AcceptButton));

			ReferenceCollection diagram = ModelAccess.getInstance().Diagrams.Cast<ReferenceCollection>().Single(d => d.getName() == "Billing.Bill");
			Entity body = (Entity)((Link)Child(Child(Child(diagram, "Object"), "Activation"), "Message Link")).Destination;
			Assert.Equal(new[] { "Add(int):Invoice 1", "Add(int):Invoice 2" }, body.getChildEntities().Cast<Entity>()
				.Where(e => e.getUniqueName().getMetaclass() == "Message Link").Select(m => m.getPropertyValue("Operation") + " " + m.getPropertyValue("OrderNumber")));
		}
	}
}
