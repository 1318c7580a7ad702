using com.elrevia.velbero;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.tuples;
using java.io;
using java.lang;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	/** The root of the hierarchy of nested exception handling areas.
	 *
	 * Exception handling areas describe ranges of methods,
	 * regions that are governed by 'try{}' and 'catch()' constructs.
	 */
	public abstract class ExceptionHandlingArea
	{
		virtual public bool errorsCatched()
		{
			return false;
		}
		/** Creates an area and links it as the first nested area of 'up'.
		 */
		protected ExceptionHandlingArea(ExceptionHandlingArea up)
		{
			if (up != null)
			{
				// The new area is pushed at the head of the parent's child list, so siblings end
				// up in reverse order of creation.
				this.up = up;
				next = up.down;
				up.down = this;
			}
		}
		
		/** Replaces the bounds of this area and of all nested areas
		* by their redirection targets.
		*/
		virtual public void  refineArea()
		{
			// Bounds that are labels are replaced by their redirection target; other tuples stay
			// as they are.
			first = findRedirection(first);
			last = findRedirection(last);
			for (ExceptionHandlingArea s = down; s != null; s = s.next)
				s.refineArea();
		}
		
		private Tuple first, last;

		/** Marks area from 'first' to 'last' as controlled
		* by this exception handling area.
		*
		*/
		public void  setArea(Tuple first, Tuple last)
		{
			this.first = first;
			this.last = last;
		}
		
		public ExceptionHandlingArea getUp()
		{
			return up;
		}
		
		public ExceptionHandlingArea getNext()
		{
			return next;
		}
		
		public ExceptionHandlingArea getDown()
		{
			return down;
		}
		
		public Tuple getFirst()
		{
			return first;
		}
		
		public Tuple getLast()
		{
			return last;
		}
		
		 /** Sequentially goes through the handlers of this area and the
		 * enclosing areas and returns the first match or null if
		 * there are no such handlers.
		 *
		 * @param exceptionType the type of exception.
		 *
		 * @return target tuple to continue control flow.
		 */
		public abstract LabelTuple findHandler(com.elrevia.velbero.apt.AptClass exceptionType, bool ignoreFinally);
		
		/// <summary>
		/// Default for areas with no handlers of their own: an empty shared array, which callers
		/// must not write into.
		/// </summary>
		public virtual LabelTuple[] findAllHandlers()
		{
			return emptyArray;
		}
		
		/// <summary>
		/// With no enclosing 'finally', a return goes straight to the given target.
		/// </summary>
		public virtual LabelTuple findReturnTarget(LabelTuple forReturn)
		{
			return forReturn;
		}
		
		public virtual LabelTuple[] findErrorHandler()
		{
			return emptyArray;
		}
		
		public static readonly LabelTuple[] emptyArray = new LabelTuple[0];

		/// <summary>
		/// A label tuple stands for whatever its redirection returns; any other tuple stands for
		/// itself.
		/// </summary>
		public static Tuple findRedirection(Tuple t)
		{
			if (t is LabelTuple)
				return ((LabelTuple) t).getRedirection();
			else
				return t;
		}

		private ExceptionHandlingArea up, next, down;
	}
}
