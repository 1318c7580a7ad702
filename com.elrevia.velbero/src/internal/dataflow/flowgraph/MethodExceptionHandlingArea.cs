/*
 * The outermost exception handling area, created with no enclosing area and bound to one method.
 * It reports that method's declared exceptions and ends every handler search.
 */
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    public class MethodExceptionHandlingArea : ExceptionHandlingArea
    {
        private com.elrevia.velbero.apt.AptMethod theMethod;
        
        public MethodExceptionHandlingArea(com.elrevia.velbero.apt.AptMethod theMethod) : base(null)
        {
            this.theMethod = theMethod;
        }
        
        public virtual com.elrevia.velbero.apt.AptClass[] computeRaisedExceptions()
        {
            return theMethod.getDeclaredExceptions();
        }
        
        public virtual com.elrevia.velbero.apt.AptMethod getMethod()
        {
            return theMethod;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple findHandler(com.elrevia.velbero.apt.AptClass exceptionType, bool ignoreFinally)
        {
            // Returning null here, whatever the type, ends the upward search that
            // JavaTry.findHandler performs.
            return null;
        }
    }
}
