/*
 * Models a try statement as an exception handling area made of catch handler labels paired with
 * exception types, an optional finally label, and a link to the enclosing area. Each search asks
 * this area first and passes unanswered requests up the chain. A return that is routed through the
 * finally handler is remembered in finallyUsedByReturn; a break or continue leaving the try takes
 * a label of its own, breakHandler or continueHandler.
 */
using System;
using java.lang;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.@internal.dataflow.tuples;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    public class JavaTry : ExceptionHandlingArea
    {
        /// <summary>
        /// handlers[i] belongs to exceptionTypes[i]; both arrays are kept as passed to
        /// setupHandlers, not copied.
        /// </summary>
        private LabelTuple[] handlers;
        private LabelTuple finallyHandler;
        private com.elrevia.velbero.apt.AptClass[] exceptionTypes;
        private bool finallyUsedByReturn;
        private bool finallyUsedByThrow;
        /// <summary>
        /// The break and continue targets outside this try, and the labels where a break or
        /// continue inside it to one of them takes a copy of the finally body of its own (null
        /// while none has).
        /// </summary>
        private LabelTuple onBreak;
        private LabelTuple onContinue;
        private LabelTuple breakHandler;
        private LabelTuple continueHandler;
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual bool isFinallyUsedByReturn()
        {
            return finallyUsedByReturn;
        }
        
        /// <summary>Whether an exception thrown inside the try (a throw, or a call's declared one) goes to the finally handler.</summary>
        public virtual bool isFinallyUsedByThrow()
        {
            return finallyUsedByThrow;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public JavaTry(ExceptionHandlingArea up) : base(up)
        {
            finallyUsedByReturn = false;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void  setupHandlers(LabelTuple[] labels, com.elrevia.velbero.apt.AptClass[] exceptionType)
        {
            exceptionTypes = exceptionType;
            handlers = labels;
        }
        
        /// <summary>
        /// The first type in declaration order that is null or a base of the thrown type wins. The
        /// finally handler comes next unless ignoreFinally is set, then the enclosing area is
        /// asked, and null is returned when there is none.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override LabelTuple findHandler(com.elrevia.velbero.apt.AptClass exceptionType, bool ignoreFinally)
        {
            if (exceptionTypes != null)
            {
                for (int i = 0;i < exceptionTypes.Length;i++)
                {
                    if (exceptionTypes[i] == null || exceptionType.isDerivedFrom(exceptionTypes[i]))
                    {
                        return handlers[i];
                    }
                }
            }
            if (!ignoreFinally && finallyHandler != null)
            {
                finallyUsedByThrow = true;
                return finallyHandler;
            }
            ExceptionHandlingArea up = getUp();
            if (up != null)
            {
                return up.findHandler(exceptionType, ignoreFinally);
            }
            return null;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override LabelTuple[] findAllHandlers()
        {
            // getUp() is used without a null check, so this needs an enclosing area. The result
            // lists outer handlers first, then this try's catch handlers, with the finally handler
            // last; for example, 2 outer handlers, 3 catch handlers and a finally give 6 entries,
            // with the finally at index 5.
            LabelTuple[] upHandlers = getUp().findAllHandlers();
            
            int total = upHandlers.Length + (handlers != null?handlers.Length:0) + (finallyHandler == null?0:1);
            LabelTuple[] tHandlers = new LabelTuple[total];
            
            System.Array.Copy((System.Array) upHandlers, 0, (System.Array) tHandlers, 0, upHandlers.Length);
            
            if (handlers != null)
            {
                System.Array.Copy((System.Array) handlers, 0, (System.Array) tHandlers, upHandlers.Length, handlers.Length);
            }
            if (finallyHandler != null)
            {
                tHandlers[tHandlers.Length - 1] = finallyHandler;
            }
            return tHandlers;
        }
        
        /// <summary>
        /// A return inside a try that has a finally goes to the finally handler, and that use is
        /// recorded for isFinallyUsedByReturn; otherwise the enclosing area decides.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override LabelTuple findReturnTarget(LabelTuple forReturn)
        {
            if (finallyHandler != null)
            {
                finallyUsedByReturn = true;
                return finallyHandler;
            }
            return getUp().findReturnTarget(forReturn);
        }
        
        /// <summary>
        /// A break or continue inside a try that has a finally, to a target outside the try, goes
        /// to the label of its copy of the finally body; otherwise the enclosing area decides.
        /// </summary>
        public override LabelTuple findBranchTarget(LabelTuple target)
        {
            if (finallyHandler != null && target != null)
            {
                if (target == onBreak)
                {
                    return breakHandler = breakHandler ?? new LabelTuple(null, finallyHandler.getAptObject());
                }
                if (target == onContinue)
                {
                    return continueHandler = continueHandler ?? new LabelTuple(null, finallyHandler.getAptObject());
                }
            }
            return getUp().findBranchTarget(target);
        }
        
        /// <summary>
        /// The labels a break and a continue took to leave the try, in that order, null where none
        /// did.
        /// </summary>
        public virtual LabelTuple[] getBranchHandlers()
        {
            return new LabelTuple[] { breakHandler, continueHandler };
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override LabelTuple[] findErrorHandler()
        {
            ExceptionHandlingArea up;
            for (up = getUp();!(up is MethodExceptionHandlingArea);up = up.getUp())
            {
            }
            // Returns this try's own handler array itself, not a copy; when there are no catch
            // handlers (none or an empty array), the finally alone is wrapped in a new one-element
            // array.
            if (handlers != null && handlers.Length != 0)
            {
                return handlers;
            }
            if (finallyHandler != null)
            {
                LabelTuple[] tHandlers = new LabelTuple[1];
                tHandlers[0] = finallyHandler;
                return tHandlers;
            }
            return getUp().findErrorHandler();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override void  refineArea()
        {
            // handlers may be null when setupHandlers was never called; otherwise each
            // label is replaced by its redirection before the base class refines the area.
            if (handlers != null)
            {
                for (int i = 0;i < handlers.Length;i++)
                {
                    handlers[i] = handlers[i].getRedirection();
                }
            }
            base.refineArea();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void  setupFinallyHandler(LabelTuple handler, LabelTuple onBreak, LabelTuple onContinue)
        {
            finallyHandler = handler;
            this.onBreak = onBreak;
            this.onContinue = onContinue;
        }
    }
}
