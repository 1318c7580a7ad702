using System;
using java.io;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    /// <summary>
    /// <p>Class that represents tuples that change BB control flow.</p>
    /// </summary>
    public abstract class ControlTuple : Tuple
    {
        /// <summary>
        /// Return the unique numerical operation code identifying this tuple.
        /// </summary>
        public abstract override int getCode();

        /// <summary>
        /// Return the symbolic name of this tuple.
        /// </summary>
        public abstract override System.String mnemo();

        /// <summary>
        /// Return whether the tuple is transfer of control.
        /// </summary>
        public override bool transfersControl()
        {
            // Every control tuple passes control on, is never itself a target, and yields no
            // result variable or value.
            return true;
        }

        /// <summary>
        /// Return whether tuple is a target of a transfer.
        /// </summary>
        public override bool isTarget()
        {
            return false;
        }

        /// <summary>
        /// Return an array of target tuples, where each entry
        /// corresponds to one of the control target. The tuple determines
        /// the order among the targets in any implementation-specific way.
        /// If none, return null.
        /// </summary>
        public override ITuple[] targets()
        {
            // Returns the field itself, so a change to an entry changes this tuple's targets. It
            // is null when no targets were set.
            return target;
        }

        /// <summary>
        /// Return a target tuple in a fixed order among the targets,
        /// which the tuple determines in any implementation-specific way.
        /// If none, return null.
        /// </summary>
        public override ITuple getTarget(int targetNumber)
        {
            // Indexes the array directly, so a null array or an index outside 0..Length-1 throws
            // instead of returning null.
            return target[targetNumber];
        }

        /// <summary>
        /// Return the variable that represents the results of evaluating
        /// the tuple. If none, returns null.
        /// </summary>
        public override IVar result()
        {
            return null;
        }

        /// <summary>
        /// Return the value produced as a result of an evaluation of this
        /// tuple. This value is a result of an abstract evaluation performed
        /// on values assigned to tuple operands.
        /// </summary>
        public override AptValueDomain resultValue()
        {
            return null;
        }


        /// <summary>
        /// <p>Method that print out the state of the control tuple.</p>
        /// </summary>
        public override void  print(PrintStream out_Renamed)
        {
            // delegate starting stuff to the super class
            base.print(out_Renamed);
            
            // display targets of the tuple (if any)
            if (target != null)
            {
                out_Renamed.print("Targets: ");
                for (int i = 0; i < target.Length; i++)
                {
                    // A separator goes before every entry except the first, giving "Targets: 12,
                    // 40".
                    if (i != 0)
                        out_Renamed.print(", ");
                    // A null entry is printed with its index on its own line, so an unset branch
                    // is visible in the dump.
                    if (target[i] != null)
                        out_Renamed.print(target[i].getTupleId());
                    else
                        out_Renamed.println("########### NULL TARGET " + i + "!!!!");
                }
                // Ends the target line.
                out_Renamed.println();
            }
        }

        /// <summary>
        /// Set by subclasses. It may stay null, which both targets() and print accept.
        /// </summary>
        protected internal ITuple[] target;
        /// <summary>
        /// Basic ControlTuple constructor
        /// </summary>
        protected internal ControlTuple(ITuple prevTuple, AptObject associatedObject) : base(prevTuple, associatedObject)
        {
        }
    }
}
