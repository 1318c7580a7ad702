/*
 * Each test starts the session and makes a new C# project with a unique name in the temporary
 * folder, closed again in Dispose; the header is read from PrintOptionsHelper for a renamed class
 * diagram.
 */
using System;
using System.Drawing.Printing;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>The header a diagram is printed with.</summary>
	[Collection("Start")]
	public class PrintHeaderTests : IDisposable
	{
		private readonly Entity m_project;

		public PrintHeaderTests()
		{
			Elrevia.Stubs.Host.HostSession.Start();
			m_project = ModelAccess.getInstance().CreateProject("Print" + Guid.NewGuid().ToString("N"), "csharp", System.IO.Path.GetTempPath());
		}

		public void Dispose()
		{
			ModelAccess.getInstance().CloseProject(m_project);
		}

		[Fact]
		public void DefaultHeaderNamesTheProjectAndTheDiagram()
		{
			ReferenceCollection diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			diagram.setPropertyValue("$name", "Overview");

			PrintOptionsHelper helper = new PrintOptionsHelper(new PrintDocument(), diagram);

			// The expected header is the project's $name, a comma and a space, then the diagram's
			// name, as in "Shop, Overview" for a project named Shop.
			Assert.Equal(m_project.getPropertyValue("$name") + ", Overview", helper.getHeader(diagram));
		}
	}
}
