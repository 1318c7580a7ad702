/*
 * Computes the abstract value of a C# "as" cast. When the operand's known type fits, its object
 * domain is re-expressed under the target type; otherwise it becomes null, or a domain with
 * NullMask added. The node's back-end type selects one of three branches, for plain objects,
 * strings and references, and anything else yields BadDomain. Only forward propagation is done;
 * constrain leaves the operand untouched.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    /*
      Implements the "as" type cast. If the operand's type is not assignable
      to the right hand type nulls the operand...
    */

    public class AsTuple : ExprTuple
    {
        /// <summary>
        /// Compared against backEndType() in propagateValues to pick the branch. NullMask is OR-ed
        /// into an operand's mask when the cast may fail.
        /// </summary>
        private const int ObjectBackEndType = 14;
        private const int ReferenceBackEndType = 15;
        private const int StringBackEndType = 16;
        private const int NullMask = 4;

        /// <summary>
        /// Set once by the constructor and returned by getTypeReference, which propagateValues
        /// reads as the cast's target.
        /// </summary>
        private AptType targetType;

        // ------------ public API

        public override string mnemo()
        {
            return "AS";
        }

        public override void propagateValues()
        {
            AptValueDomain op0value = updateOperandValue(0);
            AptValueDomain newResult = null;

            // When voidValues() holds, the method returns before any result is set.
            if (voidValues())
            {
                return;
            }
            AptType ttype = this.getTypeReference();

            switch (this.backEndType())
            {
                case ObjectBackEndType:
                {
                    if (op0value is AptObjectDomain)
                    {
                        AptObjectDomain aod = (AptObjectDomain) op0value;
                        AptType type = aod.frontEndType();
                        // An operand with no front-end type gives no basis for the check, so the
                        // result is the target type's default domain.
                        if (type == null)
                        {
                            newResult = ObjectDomain.getDefault(ttype);
                        }
                        else if (type.isDerivedFrom(ttype))
                        {
                            // A fitting constant keeps its value, now typed as the target.
                            // Otherwise the domain keeps the operand's mask and records both the
                            // target and the source type. Either way the operand's symbolic value
                            // is carried over.
                            if (op0value is AptObjectConstant)
                            {
                                newResult = new ObjectConstant(ttype,
                                                                    ((AptObjectConstant)
                                                                    op0value).getValue());
                            } else {
                                newResult = ObjectDomain.build(aod.getMask(), ttype, type);
                            }
                            ((ObjectDomain) newResult).setSymbolicValue(
                                aod.getSymbolicValue());
                        }
                        else if (op0value is AptObjectConstant)
                        {
                            // A constant whose type is not derived from the target gives the null
                            // constant of the target type.
                            newResult = new ObjectConstant(ttype, null);
                        } else {
                            // A non-constant domain of a non-derived type keeps its mask bits with
                            // NullMask added, and is typed purely as the target type.
                            newResult = ObjectDomain.build(aod.getMask() | NullMask,
                                            ttype, ttype);
                        }
                    } else {
                        // Operands that are not object domains fall back to the target type's
                        // default domain.
                        newResult = ObjectDomain.getDefault(ttype);
                    }
                    break;
                }
                case StringBackEndType:
                {
                    if (op0value is AptObjectDomain)
                    {
                        AptObjectDomain aod = (AptObjectDomain) op0value;
                        AptType type = aod.frontEndType();
                        if (type == null)
                        {
                            newResult = StringDomain.getDefault(ttype);
                        }
                        else if (type.isDerivedFrom(ttype))
                        {
                            if (op0value is AptObjectConstant)
                            {
                                // The constant's value is cast to string here, so a derived
                                // constant in this branch must hold a string or null.
                                newResult = new StringConstant(ttype,
                                                                    (string) ((AptObjectConstant)
                                                                     op0value).getValue());
                            } else {
                                newResult = ObjectDomain.build(aod.getMask(), ttype, type);
                            }
                            ((ObjectDomain) newResult).setSymbolicValue(
                                aod.getSymbolicValue());
                        }
                        else if (op0value is AptObjectConstant)
                        {
                            newResult = new StringConstant(ttype, null);
                        } else {
                            newResult = ObjectDomain.build(aod.getMask() |
                                            NullMask, ttype, ttype);
                        }
                    } else {
                        newResult = StringDomain.getDefault(ttype);
                    }
                    break;
                }

                case ReferenceBackEndType:
                {
                    // This branch tests for the concrete ObjectDomain rather than AptObjectDomain,
                    // and checks isAssignableTo rather than isDerivedFrom.
                    if (op0value is ObjectDomain)
                    {
                        ObjectDomain aod = (ObjectDomain) op0value;
                        AptType type = aod.frontEndType();
                        if (type == null)
                        {
                            newResult = ObjectDomain.getDefault(ttype);
                        }
                        else if (type.isAssignableTo(ttype))
                        {
                            // The array length domain is carried across. When the operand has
                            // none, the default array-index domain is used, so the built domain
                            // always gets one.
                            newResult = ObjectDomain.build(
                                            aod.getMask(), ttype, type,
                                            aod.arrayLengthDomain() != null ?
                                                aod.arrayLengthDomain() :
                                                IntegralDomain.defaultDomainForArrayIndex());
                            ((ObjectDomain) newResult).setSymbolicValue(
                                aod.getSymbolicValue());
                        }
                        else if (op0value is AptObjectConstant)
                        {
                            newResult = new ObjectConstant(ttype, null);
                        } else {
                            // Same fallback as the non-constant case of the object branch, but it
                            // also carries an array length domain chosen the same way as above.
                            newResult = ObjectDomain.build(aod.getMask() |
                                            NullMask, ttype, ttype,
                                            aod.arrayLengthDomain() != null ?
                                                aod.arrayLengthDomain() :
                                                IntegralDomain.defaultDomainForArrayIndex());
                        }
                    } else {
                        newResult = ObjectDomain.getDefault(ttype);
                    }
                    break;
                }
                default:
                {
                    // Any other back-end type gets BadDomain, so the node still ends with a result
                    // value.
                    newResult = BadDomain.get();
                    break;
                }
            }

            this.setResultValue(newResult);
        }

        /// <summary>
        /// Empty: a known result of the cast adds no constraint on the operand.
        /// </summary>
        public override void constrain(AptValueDomain value, ConstraintCollection coll)
        {
        }

        public override int getCode()
        {
            return 63;
        }

// ------------ public constructors

        public AsTuple(IVal operandVal, AptType targetType,
                            ITuple prevTuple, AptExpression associatedObject)
            :
                    base(prevTuple, associatedObject)
        {
            this.setupOperand(operandVal);
            this.targetType = targetType;
        }

        public override AptType getTypeReference()
        {
            return targetType;
        }
    }

} //namespace
