/*
 * Records one call site in a linked list: the callee method, the class description it is invoked
 * on, attribute bit flags, the call position and the monitors held there. The second constructor
 * binds an existing call record to another class and method, sharing its attributes, position and
 * monitors array. The third builds a record that holds only a method.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.sync
{
public class CalleeDesc
{
	public const int I_SELF = 1;
	public const int I_SYNCHRONIZED = 2;
	public const int I_WAIT_DEADLOCK = 4;
	public const int I_SPECIAL = 8;
	
	public ClassDesc selfClass;
	public MethodDesc method;
	public int attr;
	public CalleeDesc next;
   	public AptPosition callExpr;
	public GraphVertex[] monitors;

	public CalleeDesc(CalleeDesc next, ClassDesc selfClass, MethodDesc method, int attr, AptPosition callExpr, VertexList monitors)
	{
		this.next = next;
		this.selfClass = selfClass;
		this.method = method;
		this.attr = attr;
		this.callExpr = callExpr;
		this.monitors = monitors.toArray();
	}
	
	public CalleeDesc(CalleeDesc next, ClassDesc selfClass, MethodDesc method, CalleeDesc inv)
	{
		this.next = next;
		this.selfClass = selfClass;
		this.method = method;
		attr = inv.attr;
		callExpr = inv.callExpr;
		monitors = inv.monitors;
	}
	
	public CalleeDesc(MethodDesc method)
	{
		this.method = method;
	}
}
}
