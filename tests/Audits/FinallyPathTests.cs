using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary>
	/// Where the command-line audit's dataflow takes an exception that runs a finally: on to the
	/// enclosing catch or out of the method, not to the statement after the try.
	/// </summary>
	public class FinallyPathTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void ExceptionGoesOnFromTheFinallyToTheEnclosingCatch()
		{
			Assert.Equal(new[] { "MANR@T.cs:6", "MANR@T.cs:8" },
				m_velbero.Violations("public string Label(object item) { string text = null; try { text = \"x\" + item.ToString(); } finally { System.Console.WriteLine(\"done\"); } return text.Trim(); }\n"
					+ "        public void Inside(object item) { string text = null; try { text = \"x\" + item.ToString(); } finally { System.Console.WriteLine(text.Length); } }\n"
					+ "        public string Nested(object item) { string text = null; try { try { text = \"x\" + item.ToString(); } finally { System.Console.WriteLine(\"done\"); } return text.Trim(); }\n"
					+ "            catch (System.Exception) { return text.Trim(); } }",
					"+MANR"));
		}
	}
}
