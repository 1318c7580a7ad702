/*
 * Reports the progress of an audit to a JobControl and turns a cancel request into an exception.
 * The constructor visits the given declarations once to count methods, descending through
 * non-method declarations but not into methods, and derives each method's share of progress. The
 * audit then calls updateJobControl once per method it visits. With no JobControl, every update
 * does nothing.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.audit.impl
{
    public class JobControlWrapper : com.elrevia.velbero.apt.AptVisitor
    {
        /// <summary>
        /// Unchecked exception used to stop the whole traversal when the job is canceled.
        /// </summary>
        [JavaFlags(41)]
        public class CancelTraverseException : java.lang.RuntimeException
        {
            public CancelTraverseException()
            {
            }

            [JavaFlags(4227077)]
            [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public new virtual System.Object MemberwiseClone()
            {
                ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
        }

        /// <summary>
        /// Progress added per method: 1.0 divided by the method count, so 4 methods give 0.25 each;
        /// it stays 0 when there is no JobControl.
        /// </summary>
        private double myDelta;

        private int myMethodsNumber;

        private com.elrevia.velbero.core.JobControl myJobControl;

        /// <summary>
        /// A null jobControl makes the constructor return early, leaving the wrapper inert.
        /// </summary>
        public JobControlWrapper(com.elrevia.velbero.core.JobControl jobControl, com.elrevia.velbero.apt.AptDeclaration[] decls)
        {
            if (jobControl == null)
            {
                return;
            }
            myJobControl = jobControl;
            myMethodsNumber = 0;
            for (int i = 0; i < decls.Length; i++)
            {
                this.visitDeclaration(decls[i]);
            }
            if (myMethodsNumber > 0)
            {
                myDelta = 1.0 / myMethodsNumber;
            }
            else
            {
                // With no methods, the job is reported complete at once.
                myJobControl.update(1.0);
            }
        }

        public override void visitDeclaration(com.elrevia.velbero.apt.AptDeclaration decl)
        {
            JobControlWrapper _Current = this;
            if (decl == null)
            {
                return;
            }
            if (decl is com.elrevia.velbero.apt.AptMethod)
            {
                ++myMethodsNumber;
                // At every 256th method counted (256, 512, ...), a zero-progress update checks for
                // cancellation, so counting a large tree can still be stopped.
                if (((myMethodsNumber & 255) == 0))
                {
                    _Current.updateJobControl(0.0);
                }
            }
            else
            {
                decl.visitChildren(this);
            }
        }

        [JavaFlags(0)]
        public virtual void updateJobControl()
        {
            JobControlWrapper _Current = this;
            _Current.updateJobControl(myDelta);
        }

        private void updateJobControl(double delta)
        {
            if (myJobControl == null)
            {
                return;
            }
            // Cancellation is checked before reporting, so a canceled job gets no further
            // progress.
            if (myJobControl.isCanceled())
            {
                throw new CancelTraverseException();
            }
            myJobControl.update(delta);
        }

        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public new virtual System.Object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override System.String ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
