/*
 * Models an equality test of two operands whose result is a boolean domain. propagateValues first
 * checks for variables linked by hasSymbolicValue, then compares the operand domains with the
 * matching doEQ. constrain works the other way: given a known true or false result, it narrows
 * each variable operand through constrainForEq. That method picks a rule by the variable's value
 * type and hands the narrowed domain to constrainVar or constrainOperand, while
 * makeIntegralConstraint supplies the range arithmetic. Within these helpers the forNE flag only
 * changes which null mask is chosen.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    
    
    /// <remarks>
    /// This tuple represents "Equals" tests.
    ///
    /// In constraining, an unequal result is severely limited because the current
    /// constraint system deals only with domains of type [lowValue, highValue];
    /// it can only be expressed when the compared constant lies at an edge of the range.
    /// </remarks>
    public class EQ_Tuple : ExprTuple {
        public override string mnemo() {
            return "EQ";
        }
        
        public override void  propagateValues() {
            com.elrevia.velbero.dataflow.values.AptValueDomain lv = updateOperandValue(0);
            com.elrevia.velbero.dataflow.values.AptValueDomain rv = updateOperandValue(1);
            if (voidValues())
                return ;
            com.elrevia.velbero.dataflow.values.AptValueDomain value;

            // When both operands are variables and hasSymbolicValue holds for either pairing, the
            // result is the constant true before any range is compared; an operand 0 with value
            // type 10 or 11 skips this shortcut.
            if (operand(0) is com.elrevia.velbero.dataflow.flowgraph.IVar && operand(0).getValueType() != 10 && operand(0).getValueType() != 11 && operand(1) is com.elrevia.velbero.dataflow.flowgraph.IVar && (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0))) {
                value = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue();
            }
            else if (lv is com.elrevia.velbero.dataflow.values.AptIntegralDomain && rv is com.elrevia.velbero.dataflow.values.AptIntegralDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) lv).doEQ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) rv);
            }
            else if (lv is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && rv is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) lv).doEQ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) rv);
            }
            else if (lv is com.elrevia.velbero.dataflow.values.AptBooleanDomain && rv is com.elrevia.velbero.dataflow.values.AptBooleanDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) lv).doEQ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) rv);
            }
            else if (lv is com.elrevia.velbero.dataflow.values.AptNullableDomain && rv is com.elrevia.velbero.dataflow.values.AptObjectDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptNullableDomain) lv).doEQ((com.elrevia.velbero.dataflow.values.AptObjectDomain) rv);
            }
            else if (rv is com.elrevia.velbero.dataflow.values.AptNullableDomain && lv is com.elrevia.velbero.dataflow.values.AptObjectDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptNullableDomain) rv).doEQ((com.elrevia.velbero.dataflow.values.AptObjectDomain) lv);
            }
            else if (lv is com.elrevia.velbero.dataflow.values.AptObjectDomain && rv is com.elrevia.velbero.dataflow.values.AptObjectDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptObjectDomain) lv).doEQ((com.elrevia.velbero.dataflow.values.AptObjectDomain) rv);
            }
            else if (lv is com.elrevia.velbero.dataflow.values.AptPointerDomain && rv is com.elrevia.velbero.dataflow.values.AptPointerDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptPointerDomain) lv).doEQ((com.elrevia.velbero.dataflow.values.AptPointerDomain) rv);
            }
            else {
                // Any other pairing, such as integral against floating-point, gives
                // BooleanDomain's default domain instead of a computed answer.
                value = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
            }

            setResultValue(value);
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {
            if (!goodResult())
                return ;
            
            com.elrevia.velbero.dataflow.values.AptBooleanConstant wantResult;
            // Only an exact true or false result can narrow operands; a result domain that is not
            // a boolean constant adds nothing.
            if (value is com.elrevia.velbero.dataflow.values.AptBooleanConstant) {
                wantResult = (com.elrevia.velbero.dataflow.values.AptBooleanConstant) value;
            }
            else 
                return ;
            bool forTrue = wantResult.getValue();
            
            com.elrevia.velbero.dataflow.flowgraph.IVal op0 = operand(0);
            com.elrevia.velbero.dataflow.values.AptValueDomain op0v = operandValue(0);
            com.elrevia.velbero.dataflow.flowgraph.IVal op1 = operand(1);
            com.elrevia.velbero.dataflow.values.AptValueDomain op1v = operandValue(1);
            // Each variable operand is narrowed against the other operand's value, so in x == y
            // both x and y may be constrained; only IVar operands are passed on.
            if (op0 is com.elrevia.velbero.dataflow.flowgraph.IVar) {
                // forNE is false here because this tuple tests equality.
                constrainForEq(forTrue, false, (com.elrevia.velbero.dataflow.flowgraph.IVar) op0, op0v, op1v, coll);
            }
            if (op1 is com.elrevia.velbero.dataflow.flowgraph.IVar) {
                // In debug mode, a boolean right side paired with a non-boolean left side is
                // written to the error log, together with the tuple's brief text and its
                // associated object, before constraining goes on.
                if (!(op0v is com.elrevia.velbero.dataflow.values.AptBooleanDomain) && op1v is com.elrevia.velbero.dataflow.values.AptBooleanDomain && com.elrevia.velbero.util.ErrorLog.debug)
                    com.elrevia.velbero.util.ErrorLog.log(1, new java.lang.StringBuffer().append(printBrief()).append(getAptObject()).append("\n").ToString());
                constrainForEq(forTrue, false, (com.elrevia.velbero.dataflow.flowgraph.IVar) op1, op1v, op0v, coll);
            }
        }
        
        /// <summary>
        /// Records a narrowed domain for a variable. Variable kind 1 is cast to ITempVariable, so
        /// the same domain is first sent to the ExprTuple that produced it, which lets the
        /// constraint travel back through the chain of expression steps. Every variable, whatever
        /// its kind, is then pushed onto the collection.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(8)]
        public static void  constrainVar(com.elrevia.velbero.dataflow.flowgraph.IVar var, com.elrevia.velbero.dataflow.values.AptValueDomain dom, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {
            int vk = var.getVariableKind();
            if (vk == 1) {
                ExprTuple srct = (ExprTuple) ((com.elrevia.velbero.dataflow.flowgraph.ITempVariable) var).sourceTuple();
                srct.constrain(dom, coll);
            }
            coll.push(var, dom);
        }
        
        /// <summary>
        /// Narrows op0 so that comparing it with op1v gives requestedResult. Only variable kinds 2,
        /// 3, 7 and 1 are handled; all other kinds are ignored. The rule is chosen by op0's value
        /// type, and op1v is only read, never narrowed here.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(8)]
        public static void  constrainForEq(bool requestedResult, bool forNE, com.elrevia.velbero.dataflow.flowgraph.IVar op0, com.elrevia.velbero.dataflow.values.AptValueDomain op0v, com.elrevia.velbero.dataflow.values.AptValueDomain op1v, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {
            int vk0 = op0.getVariableKind();
            if (vk0 == 2 || vk0 == 3 || vk0 == 7 || vk0 == 1)
            {
                // Value types 10, 11 and 20, and any code not listed, fall through without adding
                // a constraint.
                int valueType = op0.getValueType();
                switch (valueType) {
                        
                    case 1: 
                    case 2: 
                    case 3: 
                    case 4: 
                    case 5: 
                    case 6: 
                    case 7: 
                    case 8: 
                        {
                            // Both sides must be integral domains; if either is not, or
                            // makeIntegralConstraint returns null, nothing is recorded.
                            if (op0v is com.elrevia.velbero.dataflow.values.AptIntegralDomain && op1v is com.elrevia.velbero.dataflow.values.AptIntegralDomain) {
                                com.elrevia.velbero.dataflow.values.AptValueDomain newOp0v = makeIntegralConstraint(requestedResult, (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op0v, (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op1v);
                                if (newOp0v != null)
                                    constrainVar(op0, newOp0v, coll);
                            }
                            break;
                        
                        }
                    
                    case 10: 
                    case 11: 
                        {
                            break;
                        
                        }
                    
                    case 13: 
                        {
                            // The boolean rule needs op1v to report the same value type 13 before
                            // it is cast.
                            if (op1v.getValueType() == 13) {
                                com.elrevia.velbero.dataflow.values.AptBooleanDomain op1v_booleanForm = (com.elrevia.velbero.dataflow.values.AptBooleanDomain) op1v;
                                // Wanting equality copies op1's boolean domain to op0, while
                                // wanting inequality gives op0 its negation; for x == true known
                                // to be false, x is constrained to doNOT of true.
                                if (requestedResult) {
                                    constrainVar(op0, op1v_booleanForm, coll);
                                }
                                else {
                                    constrainVar(op0, op1v_booleanForm.doNOT(), coll);
                                }
                            }
                            break;
                        
                        }
                    
                    case 20: 
                        {
                            break;
                        
                        }
                    
                    case 21: 
                    case 15: 
                    case 14: 
                    case 16: 
                    case 0: 
                        {
                            // The nullable path runs only for value type 21 with both sides
                            // nullable, and it narrows only when op1 is a constant. Once entered,
                            // it always ends at the break below, so the object-constant rule is
                            // skipped even when no constraint was made.
                            if (valueType == 21 && op0v is com.elrevia.velbero.dataflow.values.AptNullableDomain && op1v is com.elrevia.velbero.dataflow.values.AptNullableDomain) {
                                com.elrevia.velbero.dataflow.values.AptNullableDomain op0v_nullform = (com.elrevia.velbero.dataflow.values.AptNullableDomain) op0v;
                                com.elrevia.velbero.dataflow.values.AptNullableDomain op1v_nullform = (com.elrevia.velbero.dataflow.values.AptNullableDomain) op1v;
                                
                                if (op0v_nullform.getValueDomain() is com.elrevia.velbero.dataflow.values.AptIntegralDomain && op1v_nullform.getValueDomain() is com.elrevia.velbero.dataflow.values.AptIntegralDomain && op1v_nullform.isConstant()) {
                                    com.elrevia.velbero.dataflow.values.AptValueDomain newOp0v_intduo = makeIntegralConstraint(requestedResult, (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op0v_nullform.getValueDomain(), (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op1v_nullform.getValueDomain());
                                    if (newOp0v_intduo != null) {
                                        int whichNulls;
                                        // A wanted equality takes op1's null mask as it is; a
                                        // wanted inequality, or any call with forNE set, combines
                                        // both masks through buildBinaryMask.
                                        if (requestedResult && !forNE)
                                            whichNulls = op1v_nullform.getMask();
                                        else 
                                            whichNulls = ((com.elrevia.velbero.@internal.dataflow.values.NullableDomain) op0v_nullform).buildBinaryMask(op1v_nullform);
                                        
                                        // The integral part uses the same range rules as the plain
                                        // integral case, wrapped in an object domain of op0's
                                        // compile-time type.
                                        constrainOperand(op0, com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(whichNulls, op0v_nullform.getCompileTimeType(), newOp0v_intduo), coll);
                                    }
                                }
                                else if (op0v_nullform.getValueDomain() is com.elrevia.velbero.dataflow.values.AptBooleanDomain && op1v_nullform.getValueDomain() is com.elrevia.velbero.dataflow.values.AptBooleanDomain && op1v_nullform.isConstant()) {
                                    // For a boolean inner value, equality adopts op1's whole
                                    // nullable value, while inequality uses the combined mask with
                                    // op1's inner boolean negated.
                                    if (requestedResult) {
                                        constrainOperand(op0, com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(op1v_nullform.getMask(), op0v_nullform.getCompileTimeType(), op1v_nullform), coll);
                                    }
                                    else {
                                        constrainOperand(op0, com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(((com.elrevia.velbero.@internal.dataflow.values.NullableDomain) op0v_nullform).buildBinaryMask(op1v_nullform), op0v_nullform.getCompileTimeType(), ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) op1v_nullform.getValueDomain()).doNOT()), coll);
                                    }
                                }
                                break;
                            }
                            // For the remaining value types, and for type 21 when op0 or op1 isn't
                            // nullable, an object constant on the right can narrow an
                            // object domain variable.
                            if (op1v is com.elrevia.velbero.dataflow.values.AptObjectConstant && op0v is com.elrevia.velbero.dataflow.values.AptObjectDomain) {
                                com.elrevia.velbero.dataflow.values.AptObjectConstant op1oc = (com.elrevia.velbero.dataflow.values.AptObjectConstant) op1v;
                                com.elrevia.velbero.dataflow.values.AptObjectDomain op0od = (com.elrevia.velbero.dataflow.values.AptObjectDomain) op0v;
                                if (requestedResult) {
                                    // Equality pins op0 to the constant itself.
                                    constrainVar(op0, op1v, coll);
                                }
                                else {
                                    com.elrevia.velbero.dataflow.values.AptValueDomain negated;
                                    // Inequality with a null constant builds an object domain with
                                    // mask 8, keeping the inner value domain for a nullable op0,
                                    // an array's lengths for an array op0, and using the
                                    // front-end type for both type slots otherwise.
                                    if (op1oc.getValue() == null) {
                                        if (op0v is com.elrevia.velbero.dataflow.values.AptNullableDomain)
                                            negated = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(8, op0od.getCompileTimeType(), ((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0od).getValueDomain());
                                        else if (op0v is com.elrevia.velbero.@internal.dataflow.values.ArrayDomain) {
                                            negated = (com.elrevia.velbero.dataflow.values.AptValueDomain) ((com.elrevia.velbero.@internal.dataflow.values.ArrayDomain) op0v).MemberwiseClone();
                                            ((com.elrevia.velbero.@internal.dataflow.values.ObjectDomain) negated).mask = 8;
                                        }
                                        else 
                                            negated = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(8, op0od.frontEndType(), op0od.frontEndType());
                                    }
                                    else {
                                        // Inequality with any other constant is recorded as an
                                        // ObjectAntiConstant of that constant.
                                        negated = new com.elrevia.velbero.@internal.dataflow.values.ObjectAntiConstant((com.elrevia.velbero.dataflow.values.AptObjectConstant) op1v);
                                    }
                                    constrainVar(op0, negated, coll);
                                }
                            }
                            break;
                        
                        }
                    
                    default:
                        {
                            break;
                        
                        }
                    
                }
            }
        }
        
        /// <summary>
        /// Computes the range op0 may hold for the comparison to give requestedResult, or null when
        /// no range can be stated. For equality the two ranges are intersected: [0, 10] against [5,
        /// 20] gives [5, 10].
        /// </summary>
        private static com.elrevia.velbero.dataflow.values.AptValueDomain makeIntegralConstraint(bool requestedResult, com.elrevia.velbero.dataflow.values.AptIntegralDomain idm0, com.elrevia.velbero.dataflow.values.AptIntegralDomain idm1) {
            long anticeLowval = idm1.getLowValue();
            long anticeHighval = idm1.getHighValue();
            if (requestedResult) {
                return com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.intersectRange(idm0, anticeLowval, anticeHighval);
            }
            else if (anticeLowval == anticeHighval) {
                long leftPointerLowval = idm0.getLowValue();
                long leftPointerHighval = idm0.getHighValue();
                // The high edge is tested first, so when op0 is the single value c, the high-edge
                // branch is taken.
                if (leftPointerHighval == anticeHighval)
                    return com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.intersectRange(idm0, leftPointerLowval, leftPointerHighval - (long) (1));
                else if (leftPointerLowval == anticeLowval)
                    return com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.intersectRange(idm0, leftPointerLowval + (long) (1), leftPointerHighval);
            }
            // Null tells constrainForEq to record nothing.
            return null;
        }
        
        public override int getCode() {
            return 19;
        }
        
        public EQ_Tuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject) : base(13, prevTuple, associatedObject) {
            setupOperands(leftOperand, rightOperand);
        }
    }
}
