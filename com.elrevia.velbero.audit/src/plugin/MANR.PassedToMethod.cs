/*
 * One forwarding edge: a caller's maybe-null parameter passed, at position call, as argument pos
 * to the method whose record is called.
 */
using com.elrevia.velbero.apt;
namespace com.elrevia.velbero.audit.plugin
{
	public partial class MANR
	{
		public partial class MethodGlobalData
		{
			public class PassedToMethod
			{
				public MANR.MethodGlobalData called;
				public AptPosition call;
				public int pos;

				public PassedToMethod(MethodGlobalData called, AptPosition call, int pos)
				{
					this.called = called;
					this.call = call;
					this.pos = pos;
				}
			}
		}
	}
}
