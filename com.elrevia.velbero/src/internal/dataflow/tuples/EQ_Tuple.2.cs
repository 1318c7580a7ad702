using System;
using com.elrevia.velbero.apt.support;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    /// <summary>
    /// <p>Represents equality operation, which yields a boolean value.</p>
    /// <para>
    /// Moved here from the <i>jast.datamodel.dataflow.tuples</i> package.
    /// </para>
    /// </summary>
    public class EQ_Tuple : ExprTuple
    {
        /// <summary>
        /// Return the symbolic name of this tuple.
        /// </summary>
        public override System.String mnemo()
        {
            return "EQ";
        }

        /// <summary>
        /// Propagates range values along the flow graph. Cases when not applicable are
        /// assumed to yield void values.
        /// </summary>
        public override void  propagateValues()
        {
            // make sure that values exist and are complete
            AptValueDomain leftOperandDomain;
            AptValueDomain rightOperandDomain;
            leftOperandDomain = updateOperandValue(0);
            rightOperandDomain = updateOperandValue(1);
            // An undefined or empty operand has already produced a bad or empty result.
            if (voidValues())
                return ;
            
            // Null means the shortcut below has not decided, so the range comparison still runs.
            AptValueDomain resultValue = null;
            
            // first we make sure that AND logical operator is propagated independently, since
            // we cannot afford waiting on both incoming values to determine the outgoing value.
            // Specifically, in the expression below, where logical and (&&) is short-hand circuited, if the evaluation
            // is performed independently, once 'a' is false, the result of the entire expression would become false
            // although the value 'b' cannot be determined, if 'a' turns out to be false at runtime.
            // if (a && b)
            //     c = true;
            // else
            //     c = false;
            if (operand(0) is IVar && operand(0).getValueType() != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_LABEL && operand(0).getValueType() != com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_METHOD && operand(1) is IVar)
            {
                // The shortcut applies only when both operands are variables and the left is
                // neither a label nor a method. Either symbolic match makes the result true
                // without waiting on both ranges.
                if (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0))
                {
                    resultValue = BooleanConstant.forTrue();
                }
            }
            // Range comparison needs both operands of one kind: integral, floating point, boolean
            // or object. Any other pairing gives the default boolean domain.
            if (resultValue == null)
            {
                // both values must be either integral, floating, or boolean
                // Since operands could be of different type, we check for these combinations as well.
                //
                if (leftOperandDomain is AptIntegralDomain && rightOperandDomain is AptIntegralDomain)
                {
                    resultValue = ((AptIntegralDomain) leftOperandDomain).doEQ((AptIntegralDomain) rightOperandDomain);
                }
                else if (leftOperandDomain is AptFloatingPointDomain && rightOperandDomain is AptFloatingPointDomain)
                {
                    resultValue = ((AptFloatingPointDomain) leftOperandDomain).doEQ((AptFloatingPointDomain) rightOperandDomain);
                }
                else if (leftOperandDomain is AptBooleanDomain && rightOperandDomain is AptBooleanDomain)
                {
                    resultValue = ((AptBooleanDomain) leftOperandDomain).doEQ((AptBooleanDomain) rightOperandDomain);
                }
                else if (leftOperandDomain is AptObjectDomain && rightOperandDomain is AptObjectDomain)
                {
                    resultValue = ((AptObjectDomain) leftOperandDomain).doEQ((AptObjectDomain) rightOperandDomain);
                }
                else
                {
                    // should never happen -- type mismatch -- assume all true
                    resultValue = BooleanDomain.getDefault();
                }
            }
            
            // memorize the resulted value
            setResultValue(resultValue);
        }

        /// <summary>
        /// Constrain individual operands, which this tuple represents, based
        /// on the assumption that this tuple yields the given result value.
        /// Depending on the given value the sets of individual input values can
        /// be narrowed to exactly those values that are necessary for the tuple
        /// to yield the requested result value. The individual constraints are
        /// placed onto the given set of constraints.
        /// </summary>
        public override void  constrain(AptValueDomain value, ConstraintCollection coll)
        {
            if (!goodResult())
                return ;
            
            // Only a definite true or false can narrow operands; a boolean range is ignored.
            if (!(value is AptBooleanConstant))
                return ;
            // only a boolean constant can be constrained
            bool requested_result = ((AptBooleanConstant) value).getValue();
            
            IVal operand0 = operand(0);
            AptValueDomain operand0_value = operandValue(0);
            IVal operand1 = operand(1);
            AptValueDomain operand1_value = operandValue(1);
            // Each variable side is narrowed against the other side's value. For x == y, x is
            // narrowed by y's range and y by x's. Constant sides are never narrowed.
            if (operand0 is IVar)
            {
                constrainForEq(requested_result, (IVar) operand0, operand0_value, operand1_value, coll);
            }
            if (operand1 is IVar)
            {
                // This dumps the tuple and its source object to stderr when only the right side is
                // boolean; narrowing still goes ahead.
                if (!(operand0_value is AptBooleanDomain) && operand1_value is AptBooleanDomain)
                {
                    print(java.lang.System.err);
                    java.lang.System.err.println(getAptObject());
                }
                // The arguments are swapped, so operand 1 is the one constrained here.
                constrainForEq(requested_result, (IVar) operand1, operand1_value, operand0_value, coll);
            }
        }

        /// <summary>
        /// Constrains a known operand received from a constrain() method. Takes into
        /// account type of the value (could be either of primitive or non-primitive).
        /// </summary>
        /// <param name="var">the result operand to be constrained</param>
        /// <param name="dom">the new constraint</param>
        /// <param name="coll">the set of constraints to which the new constraint will be added</param>
        public static void  constrainVar(IVar var, AptValueDomain dom, ConstraintCollection coll)
        {
            // Unlike constrainOperand, a temporary is both handed back to its source tuple and
            // pushed itself. Constants are pushed too.
            int var_kind = var.getVariableKind();
            if (var_kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_TEMP)
            {
                // The cast expects every temporary to come from an expression tuple.
                ExprTuple t = (ExprTuple) ((ITempVariable) var).sourceTuple();
                t.constrain(dom, coll);
            }
            coll.push(var, dom);
        }

        /// <summary>
        /// Constrain the given operand of the EQ tuple, according to
        /// the specified 'requestedResult'.
        /// size of EQ_Tuple is easy: operand var kind labeled as fixed = the exact type of operand
        /// operand var kind labeled as class or array type = constraint original type to current type
        /// else constraint operand var type to the type of range value in another operand </summary>
        /// <param name="requestedResult">the result being constrained</param>
        /// <param name="op0">the variable operand to constrain</param>
        /// <param name="op0v">the value of the operand</param>
        /// <param name="op1v">the value of the other operand (not constrained)</param>
        public static void  constrainForEq(bool requestedResult, IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
        {
            // Temporaries pass this check as well, and constrainVar routes them to their source
            // tuple. Other kinds, such as constants, are left alone.
            int var_kind = op0.getVariableKind();
            // propagate constraints into EQ operands only if they are program variables (vs. implicit temp vars)
            if (var_kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_VAR || var_kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_FORMAL || var_kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_METHOD || var_kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.KIND_TEMP)
            {
                int optype = ((IVal) op0).getValueType();
                // Float and double are listed, but only integral ranges are narrowed below. A
                // floating-point operand gets no constraint.
                if (optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_BYTE || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_SHORT || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_INT || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_LONG || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_FLOAT || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_DOUBLE || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_CHAR || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_INTLISH)
                {
                    AptIntegralDomain op0id, op1id;
                    if (op0v is AptIntegralDomain && op1v is AptIntegralDomain)
                    {
                        op0id = (AptIntegralDomain) op0v;
                        op1id = (AptIntegralDomain) op1v;
                        long op1idlower = op1id.getLowValue();
                        long op1idupper = op1id.getHighValue();
                        // Requesting true narrows to the overlap: x in [0, 10] compared with [5,
                        // 20] becomes [5, 10].
                        if (requestedResult)
                        {
                            // simply make intersection of incoming constraint and the range of the other operand value
                            constrainVar(op0, IntegralDomain.intersectRange(op0id, op1idlower, op1idupper), coll);
                        }
                        // propagate inequality for constants only
                        else if (op1idlower == op1idupper)
                        {
                            // Requesting false trims only a bound equal to the constant, since a
                            // hole inside one interval cannot be expressed. For x in [0, 10], x !=
                            // 10 gives [0, 9] and x != 0 gives [1, 10], while x != 5 adds no
                            // constraint.
                            long op0idlower = op0id.getLowValue();
                            long op0idupper = op0id.getHighValue();
                            // special cases: incoming constraint upper bound is the same
                            // as the other operand range
                            if (op0idupper == op1idupper)
                            {
                                // avoid intersecting with already narrowed bound
                                constrainVar(op0, IntegralDomain.intersectRange(op0id, op0idlower, op0idupper - 1), coll);
                            }
                            // or the lower bound is the same
                            else if (op0idlower == op1idlower)
                            {
                                constrainVar(op0, IntegralDomain.intersectRange(op0id, op0idlower + 1, op0idupper), coll);
                            }
                        }
                    }
                }
                else if (optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_BOOLEAN && op1v is AptBooleanDomain)
                {
                    AptBooleanDomain op1bd;
                    // The cast expects the other operand to be boolean. A false request constrains
                    // this side to the negation of the other side's domain.
                    op1bd = (AptBooleanDomain) op1v;
                    if (requestedResult)
                        constrainVar(op0, op1bd, coll);
                    else
                        constrainVar(op0, op1bd.doNOT(), coll);
                }
                else if (optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_CLASS || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_INTERFACE || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_ARRAY || optype == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_OBJECT)
                {
                    // constraint for equality between class, interface, or array types vars and
                    // null constants
                    if (op1v is AptObjectConstant && ((AptObjectConstant) op1v).getValue() == null && op0v is AptObjectDomain)
                    {
                        // References are narrowed only against the null constant. Requesting true
                        // constrains the variable to that null constant.
                        if (requestedResult)
                        {
                            constrainVar(op0, op1v, coll);
                        }
                        else
                        {
                            // add to the set all namespecs of classes, to which this variable type
                            // can resolved statically, and are not null 
                            AptObjectDomain domain = (AptObjectDomain) op0v;
                            // Requesting false replaces the variable's range with a KIND_SET
                            // domain built from its front-end type.
                            AptObjectDomain exco = ObjectDomain.build(com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.KIND_SET, domain.frontEndType(), domain.frontEndType());
                            constrainVar(op0, exco, coll);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Return the unique numerical operation code identifying this tuple.
        /// </summary>
        public override int getCode()
        {
            return TupleTable.EQ;
        }

        /// <summary>
        /// Constructs a tuple that will perform a equality operation upon the set of
        /// left and right operands.
        /// The application of the tuple will be prepended to the given tuple. The associated
        /// object will be associated with this tuple as well. The associated object can be
        /// used later to retrieve type information.
        /// </summary>
        /// <param name="leftOperand">the left operand of the == operator</param>
        /// <param name="rightOperand">the right operand of the == operator</param>
        /// <param name="prevTuple">the previous tuple</param>
        /// <param name="associatedObject">the associated object</param>
        public EQ_Tuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) : base(com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.TYPE_BOOLEAN, prevTuple, associatedObject)
        {
            // The result type is fixed to boolean whatever the operand types are, so the
            // constructor taking an explicit back-end type is used.
            setupOperands(leftOperand, rightOperand);
        }
    }
}
