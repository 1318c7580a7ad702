/*
 * The outermost exception handling area of a method. It has no parent and handles no exceptions
 * itself, so findHandler lookups end here with null.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.dataflow.tuples;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	public class MethodExceptionHandlingArea:ExceptionHandlingArea
	{
		public MethodExceptionHandlingArea(AptMethod theMethod):base(null)
		{
			apt_method = theMethod;
		}
		
		public virtual AptClass[] computeRaisedExceptions()
		{
			return apt_method.getDeclaredExceptions();
		}
		
		/// <summary>
		/// Records, for each tuple id from first to last, the area covering it. It then recurses
		/// into nested areas, which overwrite their own range, so the innermost area wins. The
		/// array must be longer than the highest tuple id.
		/// </summary>
		private static void  getMethodOf(ExceptionHandlingArea ex, ExceptionHandlingArea[] array)
		{
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple t = ex.getFirst(); t != null; t = t.getNext())
			{
				array[t.getTupleId()] = ex;
				if (t == ex.getLast())
				{
					break;
				}
			}
			
			for (ExceptionHandlingArea nested = ex.getDown(); nested != null; nested = nested.getNext())
			{
				getMethodOf(nested, array);
			}
		}
		
		public virtual AptMethod getMethod()
		{
			return apt_method;
		}

        /// <summary>
        /// Ends the upward search started in enclosing areas: no handler exists at method level.
        /// </summary>
        public override LabelTuple findHandler(AptClass exceptionType, bool ignoreFinally)
        {
            return null;
        }

		private AptMethod apt_method;
	}
}
