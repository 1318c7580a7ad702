/*
 * One recorded access in a singly linked list, holding the accessing method, its source position,
 * attribute bits, and the monitors held at that point as an array taken from a VertexList when the
 * record is built.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.sync
{
public class AccessDesc
{
	public AccessDesc next;
	public MethodDesc accessor;
	public AptPosition @ref;
	public int attr;
	public GraphVertex[] monitors;
	
	public const int A_SELF = 1;
	public const int A_LVALUE = 2;
	
	public AccessDesc(MethodDesc accessor, VertexList monitors, 
				int attr, AptPosition @ref, AccessDesc next)
	{
		this.next = next;
		this.attr = attr;
		this.@ref = @ref;
		this.accessor = accessor;
		this.monitors = monitors.toArray();
	}
}
}
