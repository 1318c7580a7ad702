/*
 * Runs audit rules over events that have add and remove accessors, next to a property. It checks
 * that findings inside the accessors are reported in the same way as those in the property getter.
 * It also checks that accessors reached through += and -= count as used.
 */
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Audits
{
	/// <summary> What the command-line audit prints for the code in an event's add and remove accessors. </summary>
	public class EventAccessorTests : System.IDisposable
	{
		readonly VelberoFolder m_velbero = new VelberoFolder();

		public void Dispose()
		{
			m_velbero.Dispose();
		}

		[Fact]
		public void EventAccessorsAreAuditedAsPropertyAccessorsAre()
		{
			Assert.Equal(new[] { "NLC@T.cs:5", "DBZ@T.cs:8", "NLC@T.cs:8", "AFP@T.cs:9", "NLC@T.cs:9", "NLC@T.cs:9", "DBZ@T.cs:11", "NLC@T.cs:11" },
				m_velbero.Violations("int[] data = new int[3]; System.EventHandler h; public event System.EventHandler Field;\n"
					+ "        public event System.EventHandler Changed\n        {\n"
					+ "            add { h += value; data[0] = 10 / 0; }\n"
					+ "            remove { value = null; h -= value; data[1] = 7 * 13; }\n        }\n"
					+ "        public int Prop { get { return 10 / 0; } }",
					"+DBZ", "+NLC", "+AFP", "+MCS", "+MNUI", "+NC"));
		}

		[Fact]
		public void EventAccessorsUsedThroughTheEventAreUsed()
		{
			// Changed is used by Hook and gives no finding; only Other's two accessors, both on
			// one line, are expected as unused.
			Assert.Equal(new[] { "MNU@T.cs:8", "MNU@T.cs:8" },
				m_velbero.Violations("System.EventHandler h;\n"
					+ "        event System.EventHandler Changed { add { h += value; } remove { h -= value; } }\n"
					+ "        public void Hook(System.EventHandler k) { Changed += k; Changed -= k; }\n"
					+ "        event System.EventHandler Other { add { h += value; } remove { h -= value; } }",
					"+MNU"));
		}
	}
}
