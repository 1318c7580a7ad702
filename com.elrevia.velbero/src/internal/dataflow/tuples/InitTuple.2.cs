namespace com.elrevia.velbero.@internal.dataflow.tuples {
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
    using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
    using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
    using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;
    using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;

    /// <summary>
    /// Dataflow tuple for initializations.
    /// </summary>
    public class InitTuple : ExprTuple {
        /// <summary>
        /// Values accepted as initKind by the constructor.
        /// </summary>
        public const int PARAMETER = 1;
        public const int THIS = 2;
        public const int SUPER = 3;
        public const int EXCEPTION = 4;

        private int initDomain;

        /// <summary>
        /// Create a dataflow tuple for an initialization.
        /// </summary>
        /// <param name="initKind">kind of initialization (parameter, this, super, exception)</param>
        /// <param name="variable">the variable being initialized</param>
        /// <param name="prevTuple">previous tuple</param>
        /// <param name="associatedObject">object associated to the initialization</param>
        public InitTuple(int initKind, IVar variable, ITuple prevTuple, AptObject associatedObject) 
                : base(((IVal) variable).getValueType(), prevTuple, associatedObject) {
            // The result type comes from the variable's own value type, and the variable itself
            // becomes the result, so no operands are set up.
            this.initDomain = initKind;
            setResultVar(variable);
        }

        /// <summary>
        /// Define constraints on an initialization - the only way to set a result
        /// is to initialize it.  
        /// </summary>
        /// <param name="value">value expected to be returned by this tuple</param>
        /// <param name="coll">constraint collection to AND into</param>
        public override void constrain(AptValueDomain value, ConstraintCollection coll) {
        }

        public override System.Int32 getCode() {
            return 33;
        }

        /// <summary>
        /// Returns the mnemonic for INIT.
        /// </summary>
        public override System.String mnemo() {
            return "INIT";
        }

        /// <summary>
        /// Propagate the value.  Since this is not an expression, we only need
        /// to compute a value for the destination variable.
        /// </summary>
        public override void propagateValues() {
            // Every initialization, whatever its kind, starts the variable at its default domain.
            AptValueDomain defaultValue = ((Var) result()).defaultDomain();
            setResultValue(defaultValue);
        }
    }
}
