using com.elrevia.velbero.@internal.dataflow.tuples;
using ITempVariable = com.elrevia.velbero.dataflow.flowgraph.ITempVariable;
using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;
using com.elrevia.velbero.apt;
using java.io;
using java.lang;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{

    /**
    * An object to represent a temporary variable used by the IL generator
    * to do things like hold the result of part of an expression or as the set of
    * outputs of a call to a function or an ECM.
    * A temp variable is associated with a tuple that generates its value.
    *
    */
    public class TempVariable : Var, ITempVariable
    {
        public override int getVariableKind()
        {
            return (TempVariableKind);
        }

        public override bool isTemp()
        {
            return true;
        }

        /// <summary>
        /// A temp is constant only if its source tuple refers to an APT expression that reports
        /// itself constant.
        /// </summary>
        public override bool isConstant()
        {
            if (source == null)
            {
                return false;
            }

            // Assumes every non-null source implements ReferenceToApt; any other tuple makes this
            // cast throw.
            AptObject obj = ((ReferenceToApt)source).getAptObject();
            if (obj == null || !(obj is com.elrevia.velbero.apt.AptExpression))
            {
                return false;
            }

            else return ((com.elrevia.velbero.apt.AptExpression)obj).isConstant();
        }

        public com.elrevia.velbero.dataflow.flowgraph.ITuple sourceTuple()
        {
            return source;
        }

        /**
        * Creates a temporary generated in response to a tuple.
        *
        * type - a type system independant way of characterizing the data type
        *
        * source - the tuple for which this thing is being generated!
        *
        */
        public TempVariable(int type, Tuple source, int idx)
            : base(type, idx)
        {
            this.source = source;
            _used = false;
        }

        public override void printBrief(java.io.PrintStream @out)
        {
            // Assumes the temp has a source; a null source throws here.
            @out.print("Temporary for tuple " + source.getTupleId() + "used = " + (_used ? "true" : "false"));
        }

        #region ITempVariable Members

        public virtual bool used()
        {
            return _used;
        }

        /// <summary>
        /// Also marks the source tuple as used, so the two stay in step; this needs a non-null
        /// source.
        /// </summary>
        public virtual void markAsUsed()
        {
            _used = true;
            source.setAsUsed();
        }

        #endregion

        /** Source expression tuple
        */
        private Tuple source;
        private bool _used;

        private const int TempVariableKind = 1;
    }
}
