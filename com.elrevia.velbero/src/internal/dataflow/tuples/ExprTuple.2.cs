using System;
using java.io;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    /// <summary>
    /// <p>Class that represents value producing tuples.</p>
    /// </summary>
    public abstract class ExprTuple : Tuple
    {
        /// <summary>
        /// Constrain individual operands, which this tuple represents, based
        /// on the assumption that this tuple yields the given result value.
        /// Depending on the given value the sets of individual input values can
        /// be narrowed to exactly those values that are necessary for the tuple
        /// to yield the requested result value. The individual constraints are
        /// placed onto the given set of constraints.
        /// </summary>
        /// <param name="value">the expected result value of the expression</param>
        /// <param name="coll">the constraint collection to which all other constraints will be added</param>
        public abstract void  constrain(AptValueDomain value, ConstraintCollection coll);

        /// <summary>
        /// Return the unique numerical operation code identifying this tuple.
        /// </summary>
        public abstract override int getCode();

        /// <summary>
        /// Return the symbolic name of this tuple.
        /// </summary>
        public abstract override System.String mnemo();

        /// <summary>
        /// Return whether tuple is a target of a transfer.
        /// </summary>
        public override bool isTarget()
        {
            return false;
        }

        /// <summary>
        /// Return whether the target tuple is transfer of control.
        /// </summary>
        public override bool transfersControl()
        {
            return false;
        }

        /// <summary>
        /// Return an array of target tuples, where each entry corresponds to one
        /// of the control target.  The tuple determines the order among the targets
        /// in any implementation-specific way.  If none, return <tt>null</tt>.
        /// </summary>
        public override ITuple[] targets()
        {
            return null;
        }

        /// <summary>
        /// Return a target tuple in a fixed order among the targets, which the
        /// tuple determines in any implementation-specific way.  If none,
        /// return <tt>null</tt>.
        /// </summary>
        public override ITuple getTarget(int targetNumber)
        {
            return null;
        }

        /// <summary>
        /// Return the variable that represents the results of evaluating the tuple.
        /// If none returns <tt>null</tt>.
        /// </summary>
        public override IVar result()
        {
            return resultVar;
        }

        /// <summary>
        /// Return the value produced as a result of an evaluation of this
        /// tuple.  This value is a result of an abstract evaluation performed
        /// on values assigned to tuple operands.
        /// </summary>
        public override AptValueDomain resultValue()
        {
            return resultValue_Renamed;
        }

        /// <summary>
        /// Return true if on the basic block entry the original value
        /// of the variable to which the result is assigned is used.
        /// </summary>
        public override bool hasSideEffect()
        {
            // A tuple with no result variable counts as having a side effect only when it is a
            // call.
            if (resultVar != null)
            {
                int kind = resultVar.getVariableKind();
                // tuple has a side-effect if the variable assigned with 
                // the result of the tuple is used to compute it as well.
                if (kind != com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_VAR && kind != com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_FORMAL && kind != com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_TEMP)
                {
                    // A result stored into any kind other than a local, formal or temporary always
                    // counts as a side effect.
                    return true;
                }
                if (kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_TEMP)
                {
                    TempVariable v = (TempVariable) resultVar;
                    // A temporary owned by another tuple is being reassigned here, which counts as
                    // a side effect.
                    if (v.sourceTuple() != this)
                        return true;
                }
            }
            // side effects of a method as a result of the method call -- affects resulting heap --
            // can arise from statements in the method body.
            // We cannot analyze method bodies, since they may not be available, thus in such
            // cases, we conservatively assume that there is always a side effect associated with
            // the tuple call.
            // If it is possible to determine that the method body is empty then we do not
            // need a side effect
            if (getCode() == TupleTable.STATICCALL || getCode() == TupleTable.TARGETCALL)
            {
                // The call counts as having a side effect when its method is unknown or has no
                // body.
                AptObject aptref = getAptObject();
                AptMethod method = null;
                if (aptref is AptMethodCallExpression)
                {
                    method = ((AptMethodCallExpression) aptref).getMethod();
                }
                if (method == null)
                    return true;
                // This is checked before the body, so a call not yet placed in a basic block
                // reports no side effect.
                if (basicBlock == null)
                    return false;
                AptCompoundStatement body = method.getBody();
                if (body == null)
                    return true;
                AptStatement[] stats = body.getStatements();
                // Only a body of exactly one empty statement counts as free of side effects. A
                // body with zero statements gives true, since its Length is 0.
                return !(stats.Length == 1 && stats[0].getKind() == com.elrevia.velbero.apt.AptKindConstants_Fields.EMPTY_STATEMENT);
            }
            return false;
        }


        /// <summary>
        /// <p>Method that print out the state of the exprTuple.</p>
        /// </summary>
        public override void  print(PrintStream out_Renamed)
        {
            // delegate starting stuff to the super class
            base.print(out_Renamed);
            
            out_Renamed.println("low level result type = " + lowLevelResultType);
            // then we check the values and print them if correct
            if (resultVar != null)
            {
                out_Renamed.println("Result:");
                ((Var) resultVar).printBrief(out_Renamed);
                out_Renamed.println();
            }
            if (resultValue_Renamed != null)
            {
                out_Renamed.println("Result value:");
                resultValue_Renamed.printBrief(out_Renamed);
                out_Renamed.println();
            }
        }

        /// <summary>
        /// Method that sets the resultVar variable of the tuple.
        /// </summary>
        public void  setResultVar(IVar var)
        {
            resultVar = var;
        }

        /// <summary>
        /// Method that sets the resultValue member variable.
        /// </summary>
        public void  setResultValue(AptValueDomain value)
        {
            // Requires resultVar and basicBlock to be set. The types of the value and the variable
            // are checked first.
            int vtvalue = value.getValueType();
            int vtres = resultVar.getValueType();
            if (vtvalue != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_UNDEF && vtres != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_UNDEF && vtvalue != vtres)
            {
                // A type mismatch is only reported on stderr, never rejected. A mismatch where
                // both sides are class, interface or array types is not reported.
                if (vtvalue != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_CLASS && vtvalue != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_INTERFACE && vtvalue != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_ARRAY || vtres != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_CLASS && vtres != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_INTERFACE && vtres != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_ARRAY)
                    java.lang.System.err.println("Bad var assignment: var.type=" + vtres + ", val.type" + vtvalue);
            }
            // An undefined value is replaced by the default for the result variable's type, so the
            // stored value always carries that type.
            if (value.getValueType() == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_UNDEF)
            {
                value = ValueDomain.getDefault(resultVar.getValueType(), null);
            }
            ((BasicBlock) basicBlock).setCurrentValue(resultVar, value);
            // When there is a source expression, the value is tagged with it.
            AptObject ao = getAptObject();
            if (ao is AptExpression)
            {
                ((ValueDomain) value).setSymbolicValue((AptExpression) ao);
            }
            // The value is cached only after the block's current value is updated, so
            // resultValue() and getResultValue() agree.
            resultValue_Renamed = value;
        }

        /// <summary>
        /// Return the value of the result variable based on the current
        /// state of the domain of values in the basic block.
        /// </summary>
        protected internal AptValueDomain getResultValue()
        {
            return ((BasicBlock) basicBlock).getCurrentValue(resultVar);
        }

        /// <summary>
        /// Return the type of the result of the expression evaluation, based on source code
        /// front end information (i.e., static analysis of the source program).
        /// </summary>
        public override AptType getTypeReference()
        {
            AptObject aptobj = getAptObject();
            if (aptobj != null)
            {
                if (aptobj is AptExpression)
                    return ((AptExpression) aptobj).getType();
                else if (aptobj is AptVariable)
                {
                    AptVariable x = (AptVariable) aptobj;
                    return x.getType();
                }
            }
            return null;
        }

        /// <summary>
        /// Return the back-end (i.e., JavaVM) type of the tuple.
        /// </summary>
        public virtual int backEndType()
        {
            return lowLevelResultType;
        }

        /// <summary>
        /// Constrain local operands based on the new constraint to the result. There are
        /// several cases to be handled. If the input operand is a constant var, then leave it
        /// be (e.g., do the assignment to the constant variable). If the input operand is
        /// the incoming formal, then it should be updated, so that exiting the subroutine
        /// it is constrained appropriately.
        /// </summary>
        protected internal static void  constrainOperand(IVar op, AptValueDomain value, ConstraintCollection coll)
        {
            // A temporary is handed to its source tuple and not pushed; a constant is dropped;
            // every other kind is pushed onto the collection.
            int kind = op.getVariableKind();
            if (kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_TEMP)
            {
                ExprTuple t = (ExprTuple) ((ITempVariable) op).sourceTuple();
                t.constrain(value, coll);
            }
            else if (kind != com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_CONST)
                coll.push(op, value);
        }
        /// <summary>
        /// Unset until setResultVar; setResultValue and hasSideEffect read it.
        /// </summary>
        IVar resultVar = null;
        /// <summary>
        /// Null until propagation runs. goodResult treats null the same as undefined.
        /// </summary>
        AptValueDomain resultValue_Renamed = null;
        /// <summary>
        /// Fixed at construction. It types the empty result that voidValues builds.
        /// </summary>
        int lowLevelResultType;

        /// <summary>
        /// Check both incoming values and display a message
        /// whether all operands are void, or some operands
        /// are not defined yet.
        /// </summary>
        protected internal virtual bool voidValues()
        {
            // Operands with no value yet are skipped, so they neither block nor void the result.
            bool isVoid = false;
            bool hasEmptyValues = false;
            // The loop counts down from the last operand; the order does not change the outcome.
            for (int op = nOperands(); --op >= 0;)
            {
                AptValueDomain value = operandValue(op);
                if (value == null)
                    continue;
                if (value.getValueType() == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_UNDEF)
                {
                    isVoid = true;
                }
                else if (value.isEmpty())
                {
                    hasEmptyValues = true;
                }
            }
            // Undefined beats empty. With one undefined and one empty operand, the result is the
            // bad domain.
            if (isVoid)
            {
                setResultValue((AptValueDomain) BadDomain.get());
                return true;
            }
            // An empty operand means no value can reach here, so the result is the empty domain of
            // this tuple's type.
            if (hasEmptyValues)
            {
                setResultValue((AptValueDomain) ValueDomain.getEmpty(lowLevelResultType, getTypeReference()));
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Return true if the result value has a valid result, false otherwise.
        /// </summary>
        protected internal virtual bool goodResult()
        {
            // The constrain methods require this before narrowing anything.
            return resultValue() != null && resultValue().getValueType() != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_UNDEF;
        }

        /// <summary>
        /// <p>Constructs an expression tuple. This class accepts the type of the the result expression
        /// inside an expression tuple -- this is very useful since base types of an expression do not
        /// match the types of the operands of the expression.</p>
        /// </summary>
        protected internal ExprTuple(int backEndTypeValue, ITuple prevTuple, AptObject associatedObject) : base(prevTuple, associatedObject)
        {
            // Used when the result type differs from the operand types, as for a comparison
            // yielding boolean.
            lowLevelResultType = backEndTypeValue;
            setAsUnused();
        }

        /// <summary>
        /// <p>Constructs an expression tuple. This constructor automatically computes the type of the
        /// result expression.</p>
        /// </summary>
        protected internal ExprTuple(ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject)
        {
            // The back-end type is derived from the associated expression's source type, so that
            // expression must not be null.
            lowLevelResultType = ValueTable.translateType(associatedObject.getType());
            setAsUnused();
        }
    }
}
