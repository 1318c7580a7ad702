/*
 * A node in the tree of call paths built by lock analysis. Each node holds the set of monitors
 * held along its path, its parent (up), a sibling (breadthFirst), a chain link (next) and the
 * invocation that led to it. A child merges the invocation's monitors into its parent's without
 * duplicates and derives a hash from the result. equalState uses that hash as a quick reject
 * before comparing the arrays element by element.
 */
namespace com.elrevia.velbero.audit.sync
{
public class CallContext
{   
	public CallContext next;
	public CallContext breadthFirst;
	public CallContext up;
	public CalleeDesc inv;

	public GraphVertex[] monitors;
	private int ctxHashCode;

	public static CallContext entryPoint = new CallContext();
	public static CallContext synchronizedEnter = new CallContext();

	public virtual bool equalState(CallContext cc)
	{
		// When LockAnalyzer.reportAllLoops is set, contexts reached through different invocations
		// also count as different.
		if(ctxHashCode != cc.ctxHashCode
				|| (LockAnalyzer.reportAllLoops && inv != cc.inv)
				|| monitors.Length != cc.monitors.Length)
			return false;
				
		for(int i = monitors.Length; --i >= 0; )
			if ( monitors[i] != cc.monitors[i] )
				return false;
			
		return true;
	}
	public CallContext()
	{
		// The root context holds no monitors and has hash 0.
		monitors = new GraphVertex[0];
	}
	
	public override int GetHashCode()
	{
		return ctxHashCode;
	}
	
	public CallContext(CallContext parent, CallContext sibling, CalleeDesc invocation)
	{
		int length = parent.monitors.Length;
		int i, j;
		
		// This loop counts invocation monitors that are absent from the parent; when none are new,
		// the parent's array and hash are reused.
		for (i = invocation.monitors.Length; --i >= 0; )
		{
			for (j = parent.monitors.Length; --j >= 0; )
				if (invocation.monitors[i] == parent.monitors[j])
					break;
			if (j < 0)
				++length;
		}
		if (length == parent.monitors.Length)
		{
			monitors = parent.monitors;
			ctxHashCode = parent.ctxHashCode;
		}
		else
		{
			// With an empty parent, the invocation's array is shared rather than copied.
			if (parent.monitors.Length == 0)
			{
				monitors = invocation.monitors;
			}
			else
			{
				// Parent monitors keep their order and new ones are appended. For example, parent
				// {A, B} with invocation {B, C} gives {A, B, C}.
				monitors = new GraphVertex[length];
				j = length = parent.monitors.Length;
				while (--j >= 0)
				{
					monitors[j] = parent.monitors[j];
				}
				for (i = 0; i < invocation.monitors.Length; i ++)
				{
					for (j = parent.monitors.Length; --j >= 0; )
						if (invocation.monitors[i] == parent.monitors[j])
							break;
					if (j < 0)
					{
						monitors[length] = invocation.monitors[i];
						length++;
					}
				}
			}
			
			i = monitors.Length;
			// The hash is the XOR of the element hashes, so it ignores order, while equalState
			// compares positions.
			while (--i >= 0)
			{
				GraphVertex j2 = monitors[i];
				ctxHashCode ^= ((object)j2 is string
					) ? ((string)(object)j2).GetHashCode()
						: j2.GetHashCode();
			}
		}
		
		up = parent;
		breadthFirst = sibling;
		inv = invocation;
	}
}
}
