/*
 * Turns one expression tree at a time into a chain of dataflow tuples and returns the value that
 * stands for the expression's result. The public translate method picks a private translator by
 * node class, then by numeric kind. Each translator first translates its operands recursively,
 * with the value marked as used and no branch labels. It then builds a tuple linked after the
 * shared linkAfter field, binds a result temp through setupResultTemp and moves linkAfter forward.
 * Because of this shared cursor, tuples come out in the order the translators run, and callers
 * read getLinkAfter afterwards to carry on the chain.
 */
using System;
using System.Collections;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    /// <summary>
    /// Holds one insertion point in a tuple chain and grows it as expressions are translated. An
    /// instance works on a single chain, since every call reads and overwrites linkAfter.
    /// </summary>
    public class APT_Expr_Translator
    {
        /// <summary>
        /// Gives out every variable the translators return: temps bound to tuples, pseudo
        /// variables, user and member variables, and the this and super variables.
        /// </summary>
        private ValueTable vt;

        /// <summary>
        /// The tuple that the next new tuple is linked after. Every translator passes it to the
        /// tuple constructors it calls and then sets it to the last tuple it made. Operand
        /// translation therefore has to finish before the parent tuple is built, or the parent
        /// would be linked ahead of its operands.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter;

        /// <summary>
        /// Statement translator that supplies the exception handler targets for calls, through
        /// findHandler, findAllHandlers and its exceptions object.
        /// </summary>
        private APT_Stmt_Translator stmtTrans;

        /// <summary>
        /// Maps a kind number to a display name. It is read only by getKindName, which uses it to
        /// build error messages.
        /// </summary>
        private static System.Collections.Hashtable ourAptKinds = kindNames();

        private static System.Collections.Hashtable kindNames()
        {
            System.Collections.Hashtable names = new System.Collections.Hashtable();
            foreach (System.Reflection.FieldInfo f in typeof(com.elrevia.velbero.apt.AptObject).GetFields())
            {
                if (f.IsLiteral && f.FieldType == typeof(int) && !f.Name.EndsWith("_LANGUAGE"))
                    names[f.GetValue(null)] = f.Name;
            }
            return names;
        }

        /// <summary>
        /// Main entry point: returns the value for expr and appends the tuples that compute it
        /// after linkAfter. When yesBranch is non-null, the result also drives a conditional jump
        /// to yesBranch or noBranch. Some translators use valueUsed to decide whether a result must
        /// exist at all. Kinds with no case here give BadDomain.get() instead of an exception.
        /// </summary>
        public virtual com.elrevia.velbero.dataflow.flowgraph.IVal translate(com.elrevia.velbero.apt.AptExpression expr,
            bool valueUsed,
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            // The class tests come before the kind switch and run in a fixed order. A node that
            // passes one of these tests never reaches the switch, whatever its kind number.
            if (expr is com.elrevia.velbero.apt.AptCastExpression)
            {
                return translateCast((com.elrevia.velbero.apt.AptCastExpression) expr, valueUsed, yesBranch, noBranch);
            }
            if (expr is com.elrevia.velbero.apt.AptUnaryExpression)
            {
                return translateUnary((com.elrevia.velbero.apt.AptUnaryExpression) expr, valueUsed, yesBranch, noBranch);
            }
            if (expr is com.elrevia.velbero.apt.AptAssignmentExpression)
            {
                return translateAssignment((com.elrevia.velbero.apt.AptAssignmentExpression) expr, valueUsed, yesBranch, noBranch);
            }
            if (expr is com.elrevia.velbero.apt.AptBinaryExpression)
            {
                return translateBinary((com.elrevia.velbero.apt.AptBinaryExpression) expr, valueUsed, yesBranch, noBranch);
            }
            if (expr is com.elrevia.velbero.apt.AptLiteralExpression)
            {
                return translateLiteral((com.elrevia.velbero.apt.AptLiteralExpression) expr, valueUsed, yesBranch, noBranch);
            }
            // In each case below, the node is cast to the class that case expects. A node whose
            // kind and class disagree throws InvalidCastException here rather than being
            // translated.
            switch (expr.getKind())
            {
                // Both kinds go to translatePropertyAccess, but only kind 161 can be turned into a
                // direct variable read there. Kind 162 always ends up as a full call.
                case com.elrevia.velbero.apt.AptObject.GET_PROPERTY_EXPRESSION:
                case com.elrevia.velbero.apt.AptObject.SET_PROPERTY_EXPRESSION:
                    return translatePropertyAccess((com.elrevia.velbero.apt.AptMethodCallExpression) expr, valueUsed,
                        yesBranch, noBranch);
                // Three kinds share the call path. They differ only in what translateMethodCall
                // reads from the node.
                case com.elrevia.velbero.apt.AptObject.METHOD_CALL_EXPRESSION:
                case com.elrevia.velbero.apt.AptObject.ADD_EVENT_EXPRESSION:
                case com.elrevia.velbero.apt.AptObject.REMOVE_EVENT_EXPRESSION:
                    return translateMethodCall((com.elrevia.velbero.apt.AptMethodCallExpression) expr, valueUsed,
                        yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.OBJECT_CREATION_EXPRESSION:
                    return translateNew((com.elrevia.velbero.apt.AptObjectCreationExpression) expr, valueUsed,
                        yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.ARRAY_CREATION_EXPRESSION:
                    return translateNewArray((com.elrevia.velbero.apt.AptArrayCreationExpression) expr, valueUsed,
                        yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.ARRAY_ACCESS_EXPRESSION:
                    return translateArrayReference((com.elrevia.velbero.apt.AptArrayAccessExpression) expr, valueUsed,
                        yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.CONDITIONAL_EXPRESSION:
                    return translateConditional((com.elrevia.velbero.apt.AptConditionalExpression) expr, valueUsed,
                        yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.ARRAY_INITIALIZER_EXPRESSION:
                    return translateArrayInitializer((com.elrevia.velbero.apt.AptArrayInitializerExpression) expr);
                case com.elrevia.velbero.apt.AptObject.FIELD_ACCESS_EXPRESSION:
                    return translateFieldReference((com.elrevia.velbero.apt.AptVariableAccessExpression) expr, valueUsed,
                        yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.INDIRECT_EXPRESSION:
                    return translateIndirect((com.elrevia.velbero.apt.AptIndirectExpression) expr, valueUsed,
                        yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.ADDRESS_OF_EXPRESSION:
                    return translateAdressOf((com.elrevia.velbero.apt.AptAddressOfExpression) expr, valueUsed,
                        yesBranch, noBranch);
                // Gives the value table's super variable, or a new untyped pseudo variable when
                // the table has none, so this case always returns a non-null value. No tuple is
                // emitted and branch labels are ignored.
                case com.elrevia.velbero.apt.AptObject.SUPER_EXPRESSION:
                {
                    com.elrevia.velbero.dataflow.flowgraph.IVar superVar = vt.getSuperVar();
                    if (superVar == null)
                    {
                        superVar = vt.pseudo(null);
                    }
                    return superVar;
                }
                // Same pattern as kind 142, but with the table's this variable.
                // translateFieldReference also checks for kind 143 when it decides whether a
                // receiver can be skipped.
                case com.elrevia.velbero.apt.AptObject.THIS_EXPRESSION:
                {
                    com.elrevia.velbero.dataflow.flowgraph.IVar thisVar = vt.getThisVar();
                    if (thisVar == null)
                    {
                        thisVar = vt.pseudo(null);
                    }
                    return thisVar;
                }
                case com.elrevia.velbero.apt.AptObject.CONSTRUCTOR_INVOCATION_EXPRESSION:
                    return translateConstructorCall((com.elrevia.velbero.apt.AptConstructorInvocationExpression) expr,
                        valueUsed, yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.LOCAL_VARIABLE_ACCESS_EXPRESSION:
                case com.elrevia.velbero.apt.AptObject.FORMAL_PARAMETER_ACCESS_EXPRESSION:
                    return translateSimpleReference((com.elrevia.velbero.apt.AptVariableAccessExpression) expr, valueUsed,
                        yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.SIZEOF_EXPRESSION:
                    return translateSizeofExpression((com.elrevia.velbero.apt.AptAccessExpression) expr, valueUsed,
                        yesBranch, noBranch);
                case com.elrevia.velbero.apt.AptObject.IS_EXPRESSION:
                case com.elrevia.velbero.apt.AptObject.AS_EXPRESSION:
                case com.elrevia.velbero.apt.AptObject.TYPEID_EQ_EXPRESSION:
                    return translateCheckTypeExpression((com.elrevia.velbero.apt.AptInstanceofExpression) expr,
                        valueUsed, yesBranch, noBranch);
                // Gives a new untyped pseudo variable with no tuple, so nothing about this node's
                // operands enters the chain.
                case com.elrevia.velbero.apt.AptObject.CLASS_ACCESS_EXPRESSION:
                    return vt.pseudo(null);
                // Only a variable-access target is translated, and as a field reference. Any other
                // target gives a bare pseudo variable without translating the target.
                case com.elrevia.velbero.apt.AptObject.METHOD_ACCESS_EXPRESSION:
                {
                    com.elrevia.velbero.apt.AptDeclarationAccessExpression declarationAccess =
                        (com.elrevia.velbero.apt.AptDeclarationAccessExpression) expr;
                    com.elrevia.velbero.apt.AptExpression target = declarationAccess.getTarget();
                    if (target is com.elrevia.velbero.apt.AptVariableAccessExpression)
                    {
                        return translateFieldReference((com.elrevia.velbero.apt.AptVariableAccessExpression) target,
                            valueUsed, yesBranch, noBranch);
                    }
                    return vt.pseudo(null);
                }
                // Gives a bare untyped pseudo variable with no tuple, like kind 160.
                case com.elrevia.velbero.apt.AptObject.TYPEOF_EXPRESSION:
                    return vt.pseudo(null);
                // With a yes label, this emits an IfTuple that tests a new pseudo variable and
                // records expr's parent as its node, then returns that pseudo variable. Without a
                // yes label it breaks out and gets BadDomain.
                case com.elrevia.velbero.apt.AptObject.BAD_EXPRESSION:
                    if (yesBranch != null)
                    {
                        com.elrevia.velbero.dataflow.flowgraph.IVal condition = vt.pseudo(null);
                        linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.IfTuple(condition, yesBranch,
                            noBranch, linkAfter, expr.getParent());
                        return condition;
                    }
                    break;
            }
            // Reached for any kind not listed above, and for kind 179 when no yes label is given.
            return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
        }

        /// <summary>
        /// Builds a label for error messages from the kind table. For example, kind 999 with no
        /// entry gives "999", and with an entry "X" it gives "X (999)". A key that is missing from
        /// the Hashtable reads as null, which picks the bare number.
        /// </summary>
        private static string getKindName(int kind)
        {
            string name = (string) ourAptKinds[kind];
            if (name == null)
            {
                name = "" + kind;
            }
            else
            {
                name = name + " (" + kind + ")";
            }
            return name;
        }

        /// <summary>
        /// Returns exprValue unchanged and converts nothing, whatever its name suggests. Its only
        /// job is the branching contract: when a yes label is given, it appends an IfTuple that
        /// jumps on exprValue and makes that IfTuple the new linkAfter. Nearly every translator
        /// ends by calling it, so that any expression can be used as a condition.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal applyCasts(
                com.elrevia.velbero.dataflow.flowgraph.IVal exprValue, com.elrevia.velbero.apt.AptExpression expr,
                bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            // The IfTuple records expr's parent, not expr itself, as its node. noBranch is passed
            // on as given, even when it is null.
            if (yesBranch != null)
            {
                linkAfter = new com.elrevia.velbero.@internal.dataflow.tuples.IfTuple(exprValue, yesBranch, noBranch,
                    linkAfter, expr.getParent());
            }
            return exprValue;
        }

        /// <summary>
        /// Handles the type-check kinds. The operand's tuples come first, and then one tuple tests
        /// the operand's type. For the As kind (124) the tuple also gets the checked type from the
        /// node. In every case the result is a new temp.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateCheckTypeExpression(
                com.elrevia.velbero.apt.AptInstanceofExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.dataflow.flowgraph.IVal operand =
                translate(expr.getExpression(), true, null, null);
            com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple;
            com.elrevia.velbero.dataflow.flowgraph.IVal result;
            switch (expr.getKind())
            {
                case com.elrevia.velbero.apt.AptObject.TYPEID_EQ_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.TypeidEqTuple(operand, linkAfter, expr);
                    result = setupResultTemp(tuple);
                    break;
                case com.elrevia.velbero.apt.AptObject.IS_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.InstanceofTuple(operand, linkAfter, expr);
                    result = setupResultTemp(tuple);
                    break;
                case com.elrevia.velbero.apt.AptObject.AS_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.AsTuple(operand, expr.getCheckedType(),
                        linkAfter, expr);
                    result = setupResultTemp(tuple);
                    break;
                default:
                    // translate only sends kinds 123, 124 and 211 here. Any other kind fails with
                    // its name from getKindName.
                    throw new Exception("AST_Expr_Translator.Bad_kind_of_check_type_expression: " +
                                        getKindName(expr.getKind()));
            }
            // The type test becomes linkAfter before applyCasts runs, so a conditional jump on its
            // result is linked after the test.
            linkAfter = tuple;
            return applyCasts(result, expr, valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Reads through a pointer. The pointer is translated first and the optional shift second,
        /// so their tuples appear in that order before the IndirectTuple, and a temp receives the
        /// result.
        /// </summary>
        private com.elrevia.velbero.dataflow.flowgraph.IVal translateIndirect(com.elrevia.velbero.apt.AptIndirectExpression expr,
            bool valueUsed,
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            // The reference must be set, even though the tuple itself is built from the pointer
            // and shift.
            if (expr.getReference() == null)
            {
                throw new Exception("Undefined reference in indirect expression");
            }
            com.elrevia.velbero.dataflow.flowgraph.IVal pointer = translate(expr.getPointer(), true, null, null);
            com.elrevia.velbero.dataflow.flowgraph.IVal shift = null;
            // With no shift, null is passed to IndirectTuple instead of a value.
            if (expr.getShift() != null)
            {
                shift = translate(expr.getShift(), true, null, null);
            }
            com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple
                tuple = new com.elrevia.velbero.@internal.dataflow.tuples.IndirectTuple(pointer, shift, linkAfter, expr);
            com.elrevia.velbero.dataflow.flowgraph.IVal
                result = setupResultTemp(tuple);
            linkAfter = tuple;
            return
                applyCasts(result, expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Translates the referenced expression and takes its address in an AddressOfTuple whose
        /// temp is returned. A missing reference throws before any tuple is created. The reference
        /// is marked as passed by reference, so, as after a ref argument, a variable whose address
        /// is taken loses its known value.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateAdressOf(com.elrevia.velbero.apt.AptAddressOfExpression expr,
                bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            if (expr.getReference() == null)
            {
                throw new Exception("Undefined reference in address of expression");
            }
            ((com.elrevia.velbero.@internal.apt.AptExpressionImpl) expr.getReference()).setBits(32768);
            com.elrevia.velbero.dataflow.flowgraph.IVal reference = translate(expr.getReference(), true, null, null);
            com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple
                tuple = new com.elrevia.velbero.@internal.dataflow.tuples.AddressOfTuple(reference, linkAfter, expr);
            com.elrevia.velbero.dataflow.flowgraph.IVal
                result = setupResultTemp(tuple);
            linkAfter = tuple;
            return
                applyCasts(result, expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Handles the unary kinds. Kinds 146 to 149 and 173 compute into a new temp. Kinds 150 and
        /// 151 update the operand itself. Kinds 152 and 153 also keep an earlier value when the
        /// result is needed. The operand is translated once, before the switch, and every case
        /// shares that value.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateUnary(com.elrevia.velbero.apt.AptUnaryExpression expr,
                bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            if (expr.getOperand() == null)
            {
                throw new Exception("Undefined operand in unary expression kind: " + getKindName(expr.getKind()));
            }
            com.elrevia.velbero.dataflow.flowgraph.IVal operand = translate(expr.getOperand(), true, null, null);
            com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple;
            com.elrevia.velbero.dataflow.flowgraph.IVal result;
            switch (expr.getKind())
            {
                case com.elrevia.velbero.apt.AptObject.PLUS_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.UplTuple(operand, linkAfter, expr);
                    result = setupResultTemp(tuple);
                    break;
                case com.elrevia.velbero.apt.AptObject.MINUS_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.NegTuple(operand, linkAfter, expr);
                    result = setupResultTemp(tuple);
                    break;
                case com.elrevia.velbero.apt.AptObject.BNOT_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ComTuple(operand, linkAfter, expr);
                    result = setupResultTemp(tuple);
                    break;
                case com.elrevia.velbero.apt.AptObject.LNOT_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.NotTuple(operand, linkAfter, expr);
                    result = setupResultTemp(tuple);
                    break;
                case com.elrevia.velbero.apt.AptObject.PRE_INC_EXPRESSION:
                    // When the operand is a variable, setResultVar makes the IncTuple write back
                    // into it, and that variable is the expression's value. Otherwise a temp holds
                    // the result, so a non-variable operand gets no write-back.
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.IncTuple(operand, linkAfter, expr);
                    result = operand;
                    if (operand is com.elrevia.velbero.dataflow.flowgraph.IVar)
                    {
                        tuple.setResultVar((com.elrevia.velbero.dataflow.flowgraph.IVar) operand);
                    }
                    else
                    {
                        result = setupResultTemp(tuple);
                    }
                    break;
                case com.elrevia.velbero.apt.AptObject.PRE_DEC_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.DecTuple(operand, linkAfter, expr);
                    result = operand;
                    if (operand is com.elrevia.velbero.dataflow.flowgraph.IVar)
                    {
                        tuple.setResultVar((com.elrevia.velbero.dataflow.flowgraph.IVar) operand);
                    }
                    else
                    {
                        result = setupResultTemp(tuple);
                    }
                    break;
                // The result is needed when the value is used or a branch will test it. In that
                // case, an AssignmentTuple from the operand is created before the IncTuple and
                // bound to its own temp, and that temp is the result. For example, with x holding
                // 5, the temp is set from x before the IncTuple updates x.
                case com.elrevia.velbero.apt.AptObject.POST_INC_EXPRESSION:
                    if (valueUsed || yesBranch != null)
                    {
                        com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple
                            oldValue = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(operand, 1, linkAfter,
                                (com.elrevia.velbero.apt.AptExpression) expr);
                        result = setupResultTemp(oldValue);
                        linkAfter = oldValue;
                    }
                    else
                    {
                        // With neither a used value nor a branch, there is nothing to return. The
                        // null result reaches applyCasts, which passes it straight back because
                        // yesBranch is null.
                        result = null;
                    }
                    // linkAfter was moved to the saved-value AssignmentTuple above, so the
                    // IncTuple is linked after it.
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.IncTuple(operand, linkAfter, expr);
                    if (operand is com.elrevia.velbero.dataflow.flowgraph.IVar)
                    {
                        tuple.setResultVar((com.elrevia.velbero.dataflow.flowgraph.IVar) operand);
                    }
                    else
                    {
                        // For a non-variable operand, the IncTuple's own temp replaces the saved
                        // value as the result.
                        result = setupResultTemp(tuple);
                    }
                    break;
                case com.elrevia.velbero.apt.AptObject.POST_DEC_EXPRESSION:
                    // Mirrors case 152 with a DecTuple and a different number passed to the
                    // AssignmentTuple.
                    if (valueUsed || yesBranch != null)
                    {
                        com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple
                            oldValue = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(operand, 2, linkAfter,
                                (com.elrevia.velbero.apt.AptExpression) expr);
                        result = setupResultTemp(oldValue);
                        linkAfter = oldValue;
                    }
                    else
                    {
                        result = null;
                    }
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.DecTuple(operand, linkAfter, expr);
                    if (operand is com.elrevia.velbero.dataflow.flowgraph.IVar)
                    {
                        tuple.setResultVar((com.elrevia.velbero.dataflow.flowgraph.IVar) operand);
                    }
                    else
                    {
                        result = setupResultTemp(tuple);
                    }
                    break;
                case com.elrevia.velbero.apt.AptObject.DELETE_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.DeleteTuple(operand, linkAfter, expr);
                    result = setupResultTemp(tuple);
                    break;
                default:
                    throw new
                        Exception("AST_Expr_Translator.Bad_kind_of_unary_expression__2: " + getKindName(expr.getKind()));
            }
            // In every case the last tuple made in this method becomes linkAfter, so any branch
            // from applyCasts is linked after it.
            linkAfter = tuple;
            return applyCasts(result, expr,
                valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Handles two-operand kinds. Both operands must be present, and the right one is checked
        /// first. Kinds 130 and 131 leave before any operand is translated, because they need their
        /// own control flow. All other kinds translate left and then right, map the kind to one
        /// tuple class and return a new temp.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateBinary(
                com.elrevia.velbero.apt.AptBinaryExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            if (expr.getRightOperand() == null)
            {
                throw
                    new Exception("Undefined right operand in binary expression kind: " +
                                  getKindName(expr.getKind()));
            }
            if (expr.getLeftOperand() == null)
            {
                throw
                    new Exception("Undefined left operand in binary expression kind: " +
                                  getKindName(expr.getKind()));
            }
            int kind = expr.getKind();
            if (kind == com.elrevia.velbero.apt.AptObject.LAND_EXPRESSION)
            {
                return translateAnd(expr, valueUsed, yesBranch, noBranch);
            }
            if (kind == com.elrevia.velbero.apt.AptObject.LOR_EXPRESSION)
            {
                return translateOr(expr, valueUsed, yesBranch, noBranch);
            }
            // The left operand is translated before the right, so the left operand's tuples come
            // first in the chain, matching left-to-right evaluation.
            com.elrevia.velbero.dataflow.flowgraph.IVal
                left = translate(expr.getLeftOperand(), true, null, null);
            com.elrevia.velbero.dataflow.flowgraph.IVal
                right = translate(expr.getRightOperand(), true, null, null);
            com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple;
            switch (kind)
            {
                case com.elrevia.velbero.apt.AptObject.POWER_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.PowTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.MUL_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.MulTuple(left, right, linkAfter, expr);
                    break;
                // Kinds 116 and 168 both become a DivTuple.
                case com.elrevia.velbero.apt.AptObject.DIV_EXPRESSION:
                case com.elrevia.velbero.apt.AptObject.INT_DIV_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.DivTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.MOD_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ModTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ADD_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.AddTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.SUB_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.SubTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.SL_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ShiftLeftTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.SR_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ShiftRightTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.BSR_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.UnsignedShiftRightTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.LT_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.LT_Tuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.GT_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.GT_Tuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.LE_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.LE_Tuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.GE_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.GE_Tuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.EQ_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.EQ_Tuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.NE_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.NE_Tuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.BAND_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitAndTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.BXOR_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitXorTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.BOR_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitOrTuple(left, right, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.IN_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.IN_Tuple(left, right, linkAfter, expr);
                    break;
                // CommaTuple receives both operand values. Both sides have already been translated
                // above, so both sides' tuples are in the chain.
                case com.elrevia.velbero.apt.AptObject.COMMA_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.CommaTuple(left, right, linkAfter, expr);
                    break;
                default:
                    throw
                        new Exception("AST_Expr_Translator.Unknown_binary_expression_kind__3: " + getKindName(kind));
            }
            linkAfter = tuple;
            return applyCasts(setupResultTemp(tuple), expr,
                valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Short-circuit And with two modes. In jump mode (a yes label and no used value), the left
        /// side jumps to a label that starts the right side, or to noBranch, and null is returned
        /// because no value exists. In value mode, both sides jump to shared true and false labels,
        /// each label assigns a boolean constant to a temp, and a PhiTuple at endLabel merges the
        /// two temps into the result.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateAnd(com.elrevia.velbero.apt.AptBinaryExpression expr,
                bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            if (expr.getRightOperand() == null)
            {
                throw
                    new Exception("Undefined right operand in logical And expression kind: " +
                                  getKindName(expr.getKind()));
            }
            if (expr.getLeftOperand() == null)
            {
                throw
                    new Exception("Undefined left operand in logical And expression kind: " +
                                  getKindName(expr.getKind()));
            }
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                rightLabel;
            // Jump mode: if the left side is false, control goes straight to noBranch. Only a true
            // left side reaches rightLabel, which sets the right side's yes and no targets as the
            // final outcome.
            if (yesBranch != null && !valueUsed)
            {
                rightLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
                translate(expr.getLeftOperand(), false, rightLabel, noBranch);
                // Making rightLabel the cursor links the right side's tuples after it, so they run
                // only on the left side's true path.
                linkAfter = rightLabel;
                translate(expr.getRightOperand(), false, yesBranch, noBranch);
                return null;
            }
            // All four labels are created with the same linkAfter, before either operand is
            // translated. Their place in the flow comes from the jumps and tuples later linked to
            // them.
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                trueLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                falseLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                nextLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
            // For example, with a false left side, control jumps to falseLabel, assigns false to a
            // temp, jumps to endLabel, and the phi yields that false temp. With a true left side,
            // control goes on to nextLabel, and the right side chooses trueLabel or falseLabel.
            translate(expr.getLeftOperand(), false, nextLabel, falseLabel);
            linkAfter = nextLabel;
            translate(expr.getRightOperand(), false, trueLabel, falseLabel);
            // The false assignment is linked after falseLabel rather than after linkAfter, so it
            // starts the false path.
            com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple
                falseAssign =
                    new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(
                        com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse(), falseLabel, expr);
            com.elrevia.velbero.dataflow.flowgraph.IVar
                falseVar = setupResultTemp(falseAssign);
            // This jump from the false assignment to endLabel keeps the false path from running
            // into the true assignment. Its return value is not kept, because linking it after
            // falseAssign is all it needs.
            new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(endLabel, falseAssign, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple
                trueAssign =
                    new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(
                        com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue(), trueLabel, expr);
            com.elrevia.velbero.dataflow.flowgraph.IVar
                trueVar = setupResultTemp(trueAssign);
            // The phi is linked after endLabel and lists its inputs false first, then true. Its
            // temp is the value of the whole And.
            com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple
                phi;
            com.elrevia.velbero.dataflow.flowgraph.IVal[]
                values = new com.elrevia.velbero.dataflow.flowgraph.IVal[2];
            values[0] = falseVar;
            values[1] = trueVar;
            phi = new com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple(values, endLabel, expr);
            linkAfter = phi;
            // In value mode with a yes label given as well, applyCasts adds a jump on the merged
            // value.
            return
                applyCasts(setupResultTemp(phi), expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Short-circuit Or, built like translateAnd with the left side's targets swapped. In jump
        /// mode a true left side goes straight to yesBranch, and only a false one reaches the right
        /// side. In value mode a true left side jumps to trueLabel, and a false one continues at
        /// nextLabel, where the right side decides.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateOr(com.elrevia.velbero.apt.AptBinaryExpression expr,
                bool valueUsed, com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            if (expr.getRightOperand() == null)
            {
                throw
                    new Exception("Undefined right operand in logical Or expression kind: " +
                                  getKindName(expr.getKind()));
            }
            if (expr.getLeftOperand() == null)
            {
                throw
                    new Exception("Undefined left operand in logical Ond expression kind: " +
                                  getKindName(expr.getKind()));
            }
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                rightLabel;
            // Jump mode applies only when the caller branches and does not also need the value.
            // The method then returns null.
            if (yesBranch != null && !valueUsed)
            {
                rightLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
                translate(expr.getLeftOperand(), false, yesBranch, rightLabel);
                linkAfter = rightLabel;
                translate(expr.getRightOperand(), false, yesBranch, noBranch);
                return null;
            }
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                trueLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                falseLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                nextLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
            // For example, if the left side is true, control reaches trueLabel, a true constant is
            // assigned, and the phi yields it. The right side is skipped.
            translate(expr.getLeftOperand(), false, trueLabel, nextLabel);
            linkAfter = nextLabel;
            translate(expr.getRightOperand(), false, trueLabel, falseLabel);
            com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple
                falseAssign =
                    new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(
                        com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse(), falseLabel, expr);
            com.elrevia.velbero.dataflow.flowgraph.IVar
                falseVar = setupResultTemp(falseAssign);
            // The jump after the false assignment skips the true assignment and joins both paths
            // at endLabel.
            new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(endLabel, falseAssign, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple
                trueAssign =
                    new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(
                        com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue(), trueLabel, expr);
            com.elrevia.velbero.dataflow.flowgraph.IVar
                trueVar = setupResultTemp(trueAssign);
            com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple
                phi;
            com.elrevia.velbero.dataflow.flowgraph.IVal[]
                values = new com.elrevia.velbero.dataflow.flowgraph.IVal[2];
            values[0] = falseVar;
            values[1] = trueVar;
            phi = new com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple(values, endLabel, expr);
            linkAfter = phi;
            return
                applyCasts(setupResultTemp(phi), expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Handles plain and compound assignment. The left side is translated first to get the
        /// target. An array initializer on the right may become a new-array tuple plus element
        /// stores. The kind then picks an AssignmentTuple or an arithmetic tuple that combines the
        /// target with the value. The tuple always writes into resultVar, and resultVar is returned
        /// as the expression's value.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateAssignment(
                com.elrevia.velbero.apt.AptAssignmentExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            if (expr.getRightOperand() == null)
            {
                throw
                    new Exception("Undefined right operand in assignment expression kind: " +
                                  getKindName(expr.getKind()));
            }
            if (expr.getLeftOperand() == null)
            {
                throw
                    new Exception("Undefined left operand in assignment expression kind: " +
                                  getKindName(expr.getKind()));
            }
            com.elrevia.velbero.dataflow.flowgraph.IVal
                target = translate(expr.getLeftOperand(), true, null, null);
            com.elrevia.velbero.dataflow.flowgraph.IVar
                resultVar;
            com.elrevia.velbero.dataflow.flowgraph.IVal
                value;
            com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple tuple;
            // The array path needs all three: kind 103, a target whose value type is 15, and a
            // right side that is an initializer node. Any other combination translates the right
            // side as an ordinary expression.
            if (
                expr.getKind() == com.elrevia.velbero.apt.AptObject.ASSIGNMENT_EXPRESSION && target.getValueType() == 15 &&
                expr.getRightOperand() is com.elrevia.velbero.apt.AptArrayInitializerExpression)
            {
                com.elrevia.velbero.apt.AptArrayInitializerExpression
                    initializer = (com.elrevia.velbero.apt.AptArrayInitializerExpression) expr.getRightOperand();
                com.elrevia.velbero.dataflow.values.AptValueDomain[] constants = null;
                // allConstant becomes true only when every element translates to a constant
                // IntegralConstant. constants collects only those elements. For example, {1, x, 3}
                // gives constants [1, 3] with allConstant false, and an empty initializer gives an
                // empty array with allConstant true.
                bool
                    allConstant = false;
                if (initializer != null)
                {
                    com.elrevia.velbero.apt.AptExpression[] initializers = initializer.getInitializers();
                    com.elrevia.velbero.util.SafeArrayList constantList = new com.elrevia.velbero.util.SafeArrayList();
                    allConstant = true;
                    for (int index = 0; index < initializers.Length; index++)
                    {
                        com.elrevia.velbero.dataflow.flowgraph.IVal
                            element = translate(initializers[index], true, null, null);
                        if (element.isConstant() &&
                            element is com.elrevia.velbero.@internal.dataflow.values.IntegralConstant)
                        {
                            constantList.add(element);
                        }
                        else
                        {
                            allConstant = false;
                        }
                    }
                    constants =
                        (com.elrevia.velbero.dataflow.values.AptValueDomain[])
                            constantList.toArray(new com.elrevia.velbero.dataflow.values.AptValueDomain[constantList.size()]);
                }
                // The array tuple's sizes are the initializer's counts of elements, so here its
                // length comes only from the initializer data.
                com.elrevia.velbero.@internal.dataflow.tuples.NewArrayTuple
                    newArray =
                        new com.elrevia.velbero.@internal.dataflow.tuples.NewArrayTuple(
                            initializerSizes(initializer), linkAfter, expr, constants,
                            allConstant);
                value = setupResultTemp(newArray);
                // As in translateNewArray, the element stores follow the new array.
                linkAfter = newArray;
                // The two-argument overload emits an IndexingTuple and an AssignmentTuple for each
                // element, addressed through the new array's temp.
                translateArrayInitializer(
                    (com.elrevia.velbero.apt.AptArrayInitializerExpression) expr.getRightOperand(), value);
            }
            else
            {
                value = translate(expr.getRightOperand(), true, null, null);
            }
            // A variable target is written directly. Any other target, such as a temp from member
            // or element access, gets a new pseudo variable of the node's runtime type to receive
            // the result.
            if (target is com.elrevia.velbero.dataflow.flowgraph.IVar)
            {
                resultVar = (com.elrevia.velbero.dataflow.flowgraph.IVar) target;
            }
            else
            {
                resultVar = vt.pseudo(expr.getRuntimeType());
            }
            // Kind 103 assigns the value itself. Each compound kind combines resultVar, which
            // holds the target's current value, with the right side through the matching
            // arithmetic tuple. For example, for the kind that maps to AddTuple, a target holding
            // 4 and a value of 3 give 7 in resultVar.
            switch (expr.getKind())
            {
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(value, linkAfter,
                        (com.elrevia.velbero.apt.AptExpression) expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_ADD_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.AddTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_SUB_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.SubTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_MUL_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.MulTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_POWER_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.PowTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_DIV_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.DivTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_MOD_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ModTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_SR_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ShiftRightTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_BSR_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.UnsignedShiftRightTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_SL_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.ShiftLeftTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_BAND_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitAndTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_BXOR_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitXorTuple(resultVar, value, linkAfter, expr);
                    break;
                case com.elrevia.velbero.apt.AptObject.ASSIGNMENT_BOR_EXPRESSION:
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.BitOrTuple(resultVar, value, linkAfter, expr);
                    break;
                default:
                    throw new
                        Exception("AST_Expr_Translator.Bad_assignment_expression_kind__4: " + getKindName(expr.getKind()));
            }
            // Binding resultVar here, instead of through setupResultTemp, makes the tuple define
            // the target variable rather than a new temp.
            tuple.setResultVar(resultVar);
            linkAfter = tuple;
            // The expression's value is the assigned variable, so a chained use or a condition
            // reads what was stored.
            return
                applyCasts(resultVar, expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Turns a literal into a constant value without emitting any tuple. The kind picks the
        /// constant class. The literal node is then given the constant as its symbolic value,
        /// marked with setBits(17) and given the constant as its value domain, so the tree itself
        /// carries the result.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateLiteral(
                com.elrevia.velbero.apt.AptLiteralExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.dataflow.flowgraph.IVal constant;
            com.elrevia.velbero.@internal.apt.AptExpressionImpl impl;
            switch (expr.getKind())
            {
                // Kind 207 gives an ObjectConstant of the node's type with a null payload.
                case com.elrevia.velbero.apt.AptObject.NULL_LITERAL_EXPRESSION:
                    constant =
                        new com.elrevia.velbero.@internal.dataflow.values.ObjectConstant(expr.getType(), null);
                    break;
                case com.elrevia.velbero.apt.AptObject.BOOLEAN_LITERAL_EXPRESSION:
                    constant = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forValue(expr.getBooleanValue());
                    break;
                case com.elrevia.velbero.apt.AptObject.STRING_LITERAL_EXPRESSION:
                    constant =
                        new com.elrevia.velbero.@internal.dataflow.values.StringConstant(expr.getType(),
                            expr.getStringValue());
                    break;
                case com.elrevia.velbero.apt.AptObject.CHAR_LITERAL_EXPRESSION:
                    constant = new com.elrevia.velbero.@internal.dataflow.values.CharConstant(expr.getCharValue());
                    break;
                case com.elrevia.velbero.apt.AptObject.INT_LITERAL_EXPRESSION:
                    constant =
                        new com.elrevia.velbero.@internal.dataflow.values.I4Constant(expr.getIntValue());
                    break;
                // The int is widened to long before the mask, so a negative value becomes its
                // unsigned 32-bit form. For example, -1 becomes 4294967295 and 5 stays 5.
                case com.elrevia.velbero.apt.AptObject.UINT_LITERAL_EXPRESSION:
                    constant =
                        new com.elrevia.velbero.@internal.dataflow.values.U4Constant(expr.getIntValue() &
                                                                                      4294967295L);
                    break;
                case com.elrevia.velbero.apt.AptObject.LONG_LITERAL_EXPRESSION:
                    constant =
                        new com.elrevia.velbero.@internal.dataflow.values.I8Constant(expr.getLongValue());
                    break;
                case com.elrevia.velbero.apt.AptObject.ULONG_LITERAL_EXPRESSION:
                    constant =
                        new com.elrevia.velbero.@internal.dataflow.values.U8Constant(expr.getLongValue());
                    break;
                // The double value is narrowed to float, so digits beyond float precision are
                // lost.
                case com.elrevia.velbero.apt.AptObject.FLOAT_LITERAL_EXPRESSION:
                    constant =
                        new com.elrevia.velbero.@internal.dataflow.values.FloatConstant(
                            (float) expr.getDoubleValue());
                    break;
                case com.elrevia.velbero.apt.AptObject.DOUBLE_LITERAL_EXPRESSION:
                    constant =
                        new com.elrevia.velbero.@internal.dataflow.values.DoubleConstant(
                            expr.getDoubleValue());
                    break;
                case com.elrevia.velbero.apt.AptObject.DECIMAL_LITERAL_EXPRESSION:
                    constant = com.elrevia.velbero.@internal.dataflow.values.ValueDomain.getDefault(ValueTable.translateType(expr.getType()), expr.getType());
                    break;
                default:
                    throw
                        new Exception("AST_Expr_Translator.Bad_kind_of_literal_expression__5: " +
                                      getKindName(expr.getKind()));
            }
            ((com.elrevia.velbero.@internal.dataflow.values.ValueDomain) constant).setSymbolicValue(expr);
            // The node must be an AptExpressionImpl, or this cast throws InvalidCastException
            // after the constant has already been built.
            impl = (com.elrevia.velbero.@internal.apt.AptExpressionImpl) expr;
            impl.setBits(17);
            impl.setValueDomain((com.elrevia.velbero.dataflow.values.AptValueDomain) constant);
            return
                applyCasts(constant, expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Translates the base and then each index expression in order, one IndexingTuple per
        /// index, each later one indexing the temp of the one before (a[i, j] as a[i][j]), and
        /// returns the last IndexingTuple's temp. An empty index array throws
        /// IndexOutOfRangeException.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateArrayReference(
                com.elrevia.velbero.apt.AptArrayAccessExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.dataflow.flowgraph.IVal arrayBase = translate(expr.getBase(), true, null, null);
            com.elrevia.velbero.dataflow.flowgraph.IVal index = translate(expr.getIndex()[0], true, null, null);
            com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple
                tuple = new com.elrevia.velbero.@internal.dataflow.tuples.IndexingTuple(arrayBase, index, linkAfter, expr);
            linkAfter = tuple;
            for (int i = 1; i < expr.getIndex().Length; i++)
            {
                arrayBase = setupResultTemp(tuple);
                tuple = new com.elrevia.velbero.@internal.dataflow.tuples.IndexingTuple(arrayBase, translate(expr.getIndex()[i], true, null, null), linkAfter, expr);
                linkAfter = tuple;
            }
            return
                applyCasts(setupResultTemp(tuple), expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Wraps the translated operand in a CastTuple for the node's type and returns the tuple's
        /// temp. Unlike applyCasts, this emits a real conversion tuple.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateCast(com.elrevia.velbero.apt.AptCastExpression expr,
                bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            if (expr.getOperand() == null)
            {
                throw new Exception("Undefined operand in cast expression");
            }
            com.elrevia.velbero.dataflow.flowgraph.IVal
                operand = translate(expr.getOperand(), true, null, null);
            com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple
                tuple = new com.elrevia.velbero.@internal.dataflow.tuples.CastTuple(operand, expr.getType(), linkAfter, expr);
            linkAfter = tuple;
            return
                applyCasts(setupResultTemp(tuple), expr, valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Conditional expression. The test jumps to trueLabel or falseLabel. Each arm is
        /// translated after its label, and a PhiTuple after endLabel merges the two arm values into
        /// one temp. The three labels are linked one after another at creation, so their chain
        /// order is true, false, end.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateConditional(
                com.elrevia.velbero.apt.AptConditionalExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                trueLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(linkAfter, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                falseLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(trueLabel, expr);
            com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple
                endLabel = new com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple(falseLabel, expr);
            // The test is translated only in jump mode, and its returned value is discarded.
            translate(expr.getTestExpression(), false, trueLabel, falseLabel);
            linkAfter = trueLabel;
            com.elrevia.velbero.dataflow.flowgraph.IVal
                trueValue = translate(expr.getTrueExpression(), true, null, null);
            com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple
                trueAssign;
            // A user variable taken from an arm is copied into a temp, so the phi merges values
            // fixed at the end of that arm instead of the variable itself. Other values go to the
            // phi unchanged.
            if (trueValue is UserVariable)
            {
                trueAssign =
                    new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(trueValue.getValueType(), trueValue,
                        linkAfter, (com.elrevia.velbero.apt.AptExpression) null);
                trueValue = setupResultTemp(trueAssign);
                linkAfter = trueAssign;
            }
            // This jump ends the true arm at endLabel so that it does not run into the false arm.
            new com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple(endLabel, linkAfter, expr);
            linkAfter = falseLabel;
            com.elrevia.velbero.dataflow.flowgraph.IVal
                falseValue = translate(expr.getFalseExpression(), true, null, null);
            com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple
                falseAssign;
            // The false arm gets the same user-variable copy. The value type passed here comes
            // from the true arm's value.
            if (falseValue is UserVariable)
            {
                falseAssign =
                    new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(trueValue.getValueType(), falseValue,
                        linkAfter, (com.elrevia.velbero.apt.AptExpression) null);
                falseValue = setupResultTemp(falseAssign);
                linkAfter = falseAssign;
            }
            com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple
                phi;
            com.elrevia.velbero.dataflow.flowgraph.IVal[]
                values = new com.elrevia.velbero.dataflow.flowgraph.IVal[2];
            values[0] = trueValue;
            values[1] = falseValue;
            // The phi lists its inputs true first, then false, which is the reverse of the order
            // used by translateAnd and translateOr.
            phi = new com.elrevia.velbero.@internal.dataflow.tuples.PhiTuple(values, endLabel, expr);
            linkAfter = phi;
            return
                applyCasts(setupResultTemp(phi), expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Concatenates targets and labels into one new array, with targets first. For example, two
        /// handler tuples and one label give a three-element array in that order.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.ITuple[] mergeTargets(
                com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[] labels)
        {
            com.elrevia.velbero.dataflow.flowgraph.ITuple[]
                merged = new com.elrevia.velbero.dataflow.flowgraph.ITuple[targets.Length + labels.Length];
            Array.Copy(targets, 0, merged, 0, targets.Length);
            Array.Copy(labels, 0, merged, targets.Length, labels.Length);
            return merged;
        }

        /// <summary>
        /// Handles property-style access. For kind 161 only, a call to a non-virtual method with no
        /// target is replaced by a direct read of the variable it returns, when its body is exactly
        /// one statement of kind 7 returning a kind-139 expression. Every other case, including
        /// kind 162, becomes a full call through translateMethodCall.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translatePropertyAccess(
                com.elrevia.velbero.apt.AptMethodCallExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            if (expr.getKind() == com.elrevia.velbero.apt.AptObject.GET_PROPERTY_EXPRESSION)
            {
                com.elrevia.velbero.apt.AptMethod
                    method = expr.getMethod();
                if (method != null && !method.isVirtual() && expr.getTarget() == null)
                {
                    com.elrevia.velbero.apt.AptCompoundStatement
                        body = method.getBody();
                    if (body != null)
                    {
                        com.elrevia.velbero.apt.AptStatement[]
                            statements = body.getStatements();
                        // A single statement of kind 7 is taken to be a return statement and cast
                        // to that class. Any other body shape falls through to the full call.
                        if (statements.Length == 1 && statements[0].getKind() == com.elrevia.velbero.apt.AptObject.RETURN_STATEMENT)
                        {
                            com.elrevia.velbero.apt.AptExpression
                                returned = ((com.elrevia.velbero.apt.AptReturnStatement) statements[0]).getReturnExpression();
                            if (returned.getKind() == com.elrevia.velbero.apt.AptObject.FIELD_ACCESS_EXPRESSION)
                            {
                                // The inlined read goes through translateSimpleReference, so no
                                // CallTuple and no exception edges are emitted for it.
                                return
                                    translateSimpleReference((com.elrevia.velbero.apt.AptVariableAccessExpression) returned,
                                        valueUsed, yesBranch, noBranch);
                            }
                        }
                    }
                }
            }
            return
                translateMethodCall(expr, valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Translates a call. The target, if any, is translated first and stored at slot 0,
        /// followed by the arguments in order. For example, o.f(a, b) gives count 3 and values [o,
        /// a, b]. A CallTuple holds these values. Then, depending on what is known about the
        /// method, a PGotoTuple may be added with jumps to exception handlers. The call's temp is
        /// returned either way.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateMethodCall(
                com.elrevia.velbero.apt.AptMethodCallExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.apt.AptExpression[]
                arguments = expr.getArguments();
            // A null argument array counts as zero arguments, so a call with no target and no
            // arguments gets an empty values array.
            int count = arguments != null ? arguments.Length : 0;
            com.elrevia.velbero.apt.AptExpression
                target = expr.getTarget();
            if (target != null)
            {
                count++;
            }
            com.elrevia.velbero.dataflow.flowgraph.IVal[]
                values = new com.elrevia.velbero.dataflow.flowgraph.IVal[count];
            int index = 0;
            if (target != null)
            {
                values[index++] = translate(target, true, null, null);
            }
            int argIndex = 0;
            // index starts at 1 when a target took slot 0, while argIndex always starts at 0, so
            // both arrays are walked in step.
            for (; index < count; index++)
            {
                values[index] = translate(arguments[argIndex], true, null, null);
                argIndex++;
            }
            com.elrevia.velbero.@internal.dataflow.tuples.CallTuple
                call = new com.elrevia.velbero.@internal.dataflow.tuples.CallTuple(values, linkAfter, expr);
            // The CallTuple becomes linkAfter first, so any handler jump below is linked after the
            // call.
            linkAfter = call;
            com.elrevia.velbero.apt.AptMethod
                method = expr.getMethod();
            if (method != null)
            {
                com.elrevia.velbero.apt.AptClass[]
                    exceptions = method.getDeclaredExceptions();
                // A method that declares exceptions gets one handler target per declared class
                // from findHandler, followed by the error handler labels, all in one PGotoTuple.
                if (exceptions != null && exceptions.Length != 0)
                {
                    com.elrevia.velbero.dataflow.flowgraph.ITuple[]
                        handlers = new com.elrevia.velbero.dataflow.flowgraph.ITuple[exceptions.Length];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        handlers[i] = stmtTrans.findHandler(exceptions[i]);
                    }
                    com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[]
                        errorHandlers = stmtTrans.exceptions.findErrorHandler();
                    linkAfter =
                        new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(
                            mergeTargets(handlers, errorHandlers), linkAfter, expr);
                }
                else
                {
                    // A known method with no declared exceptions jumps only to the error handler
                    // labels. If there are none, no PGotoTuple is added.
                    com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[]
                        errorHandlers = stmtTrans.exceptions.findErrorHandler();
                    if (errorHandlers != null && errorHandlers.Length != 0)
                    {
                        linkAfter =
                            new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(errorHandlers, linkAfter, expr);
                    }
                }
            }
            else
            {
                // When the called method is not known, every handler that findAllHandlers reports
                // becomes a possible target.
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[]
                    allHandlers = stmtTrans.findAllHandlers();
                if (allHandlers != null && allHandlers.Length != 0)
                {
                    linkAfter =
                        new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(allHandlers,
                            linkAfter, expr);
                }
            }
            // The returned temp is bound to the CallTuple, not to the PGotoTuple that may now be
            // linkAfter.
            return
                applyCasts(setupResultTemp(call), expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Translates a constructor invocation: arguments in order with no target slot, then a
        /// CallTuple. It adds a PGotoTuple only when the method declares exceptions, and then only
        /// to those handlers. There is no error-handler or all-handlers fallback here.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateConstructorCall(
                com.elrevia.velbero.apt.AptConstructorInvocationExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.apt.AptExpression[]
                arguments = expr.getArguments();
            int count = arguments != null ? arguments.Length : 0;
            com.elrevia.velbero.dataflow.flowgraph.IVal[]
                values = new com.elrevia.velbero.dataflow.flowgraph.IVal[count];
            for (int index = 0; index < count; index++)
            {
                values[index] = translate(arguments[index], true, null, null);
            }
            com.elrevia.velbero.@internal.dataflow.tuples.CallTuple
                call = new com.elrevia.velbero.@internal.dataflow.tuples.CallTuple(values, linkAfter, expr);
            linkAfter = call;
            com.elrevia.velbero.apt.AptMethod
                method = expr.getMethod();
            if (method != null)
            {
                com.elrevia.velbero.apt.AptClass[]
                    exceptions = method.getDeclaredExceptions();
                if (exceptions != null && exceptions.Length != 0)
                {
                    com.elrevia.velbero.dataflow.flowgraph.ITuple[]
                        handlers = new com.elrevia.velbero.dataflow.flowgraph.ITuple[exceptions.Length];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        handlers[i] = stmtTrans.findHandler(exceptions[i]);
                    }
                    linkAfter =
                        new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(handlers, linkAfter,
                            expr);
                }
            }
            return
                applyCasts(setupResultTemp(call), expr,
                    valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Object creation, built like translateMethodCall. An optional target takes slot 0 and the
        /// arguments follow, all feeding a NewTuple whose temp is returned. Declared exceptions add a
        /// PGotoTuple with one handler each, and a known constructor declaring none one to the error
        /// handler labels.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateNew(
                com.elrevia.velbero.apt.AptObjectCreationExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.apt.AptExpression[]
                arguments = expr.getArguments();
            int count = arguments != null ? arguments.Length : 0;
            com.elrevia.velbero.apt.AptExpression
                target = expr.getTarget();
            if (target != null)
            {
                count++;
            }
            com.elrevia.velbero.dataflow.flowgraph.IVal[]
                values = new com.elrevia.velbero.dataflow.flowgraph.IVal[count];
            int index = 0;
            if (target != null)
            {
                values[index++] = translate(target, true, null, null);
            }
            int argIndex = 0;
            for (; index < count; index++)
            {
                values[index] = translate(arguments[argIndex], true, null, null);
                argIndex++;
            }
            com.elrevia.velbero.@internal.dataflow.tuples.NewTuple
                creation = new com.elrevia.velbero.@internal.dataflow.tuples.NewTuple(values, linkAfter,
                    (com.elrevia.velbero.apt.AptExpression) expr);
            linkAfter = creation;
            com.elrevia.velbero.apt.AptMethod
                method = expr.getMethod();
            if (method != null)
            {
                com.elrevia.velbero.apt.AptClass[]
                    exceptions = method.getDeclaredExceptions();
                if (exceptions != null && exceptions.Length != 0)
                {
                    com.elrevia.velbero.dataflow.flowgraph.ITuple[]
                        handlers = new com.elrevia.velbero.dataflow.flowgraph.ITuple[exceptions.Length];
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        handlers[i] = stmtTrans.findHandler(exceptions[i]);
                    }
                    linkAfter =
                        new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(handlers,
                            linkAfter, expr);
                }
                else
                {
                    // As for a method call, a constructor that declares none may still throw to
                    // the error handler labels (a catch, or a finally).
                    com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple[]
                        errorHandlers = stmtTrans.exceptions.findErrorHandler();
                    if (errorHandlers != null && errorHandlers.Length != 0)
                    {
                        linkAfter =
                            new com.elrevia.velbero.@internal.dataflow.tuples.PGotoTuple(errorHandlers, linkAfter, expr);
                    }
                }
            }
            return
                applyCasts(setupResultTemp(creation), expr, valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Array creation. Each dimension is translated in order into the sizes array. If an
        /// initializer exists, its elements are checked for integral constants in the same way as
        /// in translateAssignment. A NewArrayTuple and its temp are then created, and the elements
        /// are stored through the two-argument translateArrayInitializer.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateNewArray(
                com.elrevia.velbero.apt.AptArrayCreationExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.@internal.dataflow.tuples.NewArrayTuple
                newArray;
            com.elrevia.velbero.apt.AptExpression[]
                dimensions = expr.getDimensions();
            // With no dimension array, count is 0 and the tuple gets an empty sizes array, or the
            // initializer's counts of elements.
            int count = dimensions != null ? dimensions.Length : 0;
            com.elrevia.velbero.dataflow.flowgraph.IVal[]
                sizes = new com.elrevia.velbero.dataflow.flowgraph.IVal[count];
            for (int index = 0; index < count; index++)
            {
                sizes[index] = translate(dimensions[index], true, null, null);
            }
            com.elrevia.velbero.apt.AptArrayInitializerExpression
                initializer = expr.getInitializer();
            com.elrevia.velbero.dataflow.values.AptValueDomain[]
                constants = null;
            bool
                allConstant = false;
            if (initializer != null)
            {
                com.elrevia.velbero.apt.AptExpression[]
                    initializers = initializer.getInitializers();
                com.elrevia.velbero.util.SafeArrayList
                    constantList = new com.elrevia.velbero.util.SafeArrayList();
                allConstant = true;
                for (int index = 0; index < initializers.Length; index++)
                {
                    com.elrevia.velbero.dataflow.flowgraph.IVal
                        element = translate(initializers[index], true, null, null);
                    if (element.isConstant() &&
                        element is com.elrevia.velbero.@internal.dataflow.values.IntegralConstant)
                    {
                        constantList.add(element);
                    }
                    else
                    {
                        allConstant = false;
                    }
                }
                constants =
                    (com.elrevia.velbero.dataflow.values.AptValueDomain[])
                        constantList.toArray(new com.elrevia.velbero.dataflow.values.AptValueDomain[constantList.size()]);
                // Sizes left out (new int[] {1, 2}) are the initializer's counts of elements.
                if (count == 0)
                    sizes = initializerSizes(initializer);
            }
            newArray =
                new com.elrevia.velbero.@internal.dataflow.tuples.NewArrayTuple(sizes, linkAfter, expr, constants,
                    allConstant);
            com.elrevia.velbero.dataflow.flowgraph.IVar
                result = setupResultTemp(newArray);
            linkAfter = newArray;
            if (initializer != null)
            {
                // Element stores go through result, the new array's temp, with one IndexingTuple
                // and AssignmentTuple per element, linked after the new array.
                translateArrayInitializer(initializer, result);
            }
            return
                applyCasts(result, expr, valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Reads a named variable. The variable is looked up in vt, and added as a member variable
        /// if it is not found. A constant object field whose initial value is constant is replaced
        /// by the translated initial value. Otherwise a VariableAccessTuple records the read and
        /// the node is marked with setBits(16). A node with no variable gives a pseudo variable of
        /// the node's type and no tuple.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateSimpleReference(
                com.elrevia.velbero.apt.AptVariableAccessExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.apt.AptVariable
                variable = expr.getVariable();
            com.elrevia.velbero.dataflow.flowgraph.IVal
                value = null;
            if (variable != null)
            {
                value = vt.findUserVariable(variable);
                if (value == null)
                {
                    value = vt.addMemberVariable(variable);
                }
                com.elrevia.velbero.apt.AptExpression
                    initValue = null;
                // Only fields that are both constant and object fields are considered for
                // replacement. Other variables always get an access tuple.
                if (variable.isConst() && variable.isObjectField())
                {
                    initValue = variable.getInitValue();
                }
                if (initValue != null && initValue.isConstant())
                {
                    // The constant's translation replaces the variable, so no access tuple is
                    // emitted and the node gets no bit 16 mark here.
                    value = translate(initValue, true, null, null);
                }
                else
                {
                    // The value from vt is cast to IVar for the access tuple, and the tuple
                    // becomes linkAfter.
                    linkAfter =
                        new com.elrevia.velbero.@internal.dataflow.tuples.VariableAccessTuple(
                            (com.elrevia.velbero.dataflow.flowgraph.IVar) value, linkAfter, expr);
                    ((com.elrevia.velbero.@internal.apt.AptExpressionImpl) expr).setBits(16);
                }
            }
            else
            {
                value = vt.pseudo(expr.getType());
            }
            return
                applyCasts(value, expr, valueUsed, yesBranch, noBranch);
        }

        /// <summary>
        /// Translates the referenced expression and returns the temp of a LengthTuple over it. It
        /// returns without calling applyCasts, so no conditional jump is added even when a yes
        /// label is given.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateSizeofExpression(
                com.elrevia.velbero.apt.AptAccessExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.apt.AptExpression
                reference = expr.getReference();
            com.elrevia.velbero.dataflow.flowgraph.IVal
                value = translate(reference, true, null, null);
            com.elrevia.velbero.@internal.dataflow.tuples.LengthTuple
                tuple = new com.elrevia.velbero.@internal.dataflow.tuples.LengthTuple(value, linkAfter, expr);
            linkAfter = tuple;
            return
                setupResultTemp(tuple);
        }

        /// <summary>
        /// Reads a field, possibly through a receiver. A constant field with a constant initial
        /// value gives that constant directly. A field with no receiver, or whose receiver has kind
        /// 143, is read as a plain variable through a VariableAccessTuple. Any other receiver is
        /// translated and combined with a pseudo variable for the field in a MemberAccessTuple,
        /// whose temp is returned.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateFieldReference(
                com.elrevia.velbero.apt.AptVariableAccessExpression expr, bool valueUsed,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple yesBranch,
                com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple noBranch)
        {
            com.elrevia.velbero.apt.AptExpression
                reference = expr.getReference();
            com.elrevia.velbero.apt.AptVariable
                variable = expr.getVariable();
            com.elrevia.velbero.dataflow.flowgraph.IVal
                value = null;
            if (variable != null)
            {
                if (variable.isConst() && variable.isObjectField())
                {
                    com.elrevia.velbero.apt.AptExpression
                        initValue = variable.getInitValue();
                    if (initValue != null && initValue.isConstant())
                    {
                        // The constant stands for the field, and applyCasts still adds the
                        // IfTuple when the field is used as a condition.
                        return
                            applyCasts(translate(initValue, true, null, null), expr,
                                valueUsed, yesBranch, noBranch);
                    }
                    // A constant field that has no constant initial value drops its receiver, so
                    // it is read like an unqualified variable below.
                    reference = null;
                }
                // A receiver of kind 143 is dropped as well, so a read through that kind is
                // treated like an unqualified one and no receiver tuples are emitted.
                if (reference == null || reference.getKind() == com.elrevia.velbero.apt.AptObject.THIS_EXPRESSION)
                {
                    value = vt.findUserVariable(variable);
                    reference = null;
                    if (value == null)
                    {
                        value = vt.addMemberVariable(variable);
                    }
                }
                else
                {
                    // A field reached through any other receiver gets a new pseudo variable of the
                    // node's type instead of a table entry.
                    value = vt.pseudo(expr.getType());
                }
            }
            else
            {
                value = vt.pseudo(expr.getType());
            }
            // When the variable is null and a receiver exists, the field's pseudo variable still
            // goes into a MemberAccessTuple through this branch.
            if (reference != null)
            {
                com.elrevia.velbero.dataflow.flowgraph.IVal
                    referenceValue = translate(reference, true, null, null);
                com.elrevia.velbero.@internal.dataflow.tuples.MemberAccessTuple
                    tuple = new com.elrevia.velbero.@internal.dataflow.tuples.MemberAccessTuple(referenceValue, value, linkAfter, expr);
                linkAfter = tuple;
                value =
                    applyCasts(setupResultTemp(tuple), expr,
                        valueUsed, yesBranch, noBranch);
            }
            else
            {
                // The cast to IVar holds for both table variables and pseudo variables, since both
                // are assigned to IVar variables elsewhere in this class.
                linkAfter =
                    new com.elrevia.velbero.@internal.dataflow.tuples.VariableAccessTuple(
                        (com.elrevia.velbero.dataflow.flowgraph.IVar) value, linkAfter, expr);
                ((com.elrevia.velbero.@internal.apt.AptExpressionImpl) expr).setBits(16);
                value =
                    applyCasts(value, expr,
                        valueUsed, yesBranch, noBranch);
            }
            return value;
        }

        /// <summary>
        /// Translates a free-standing initializer without creating an array. Each element is
        /// translated, and the source tuple of any element that ends in a TempVariable is marked as
        /// used. The node and each element are marked with setBits(16), and a new pseudo variable
        /// of the node's type is returned.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.IVal translateArrayInitializer(
                com.elrevia.velbero.apt.AptArrayInitializerExpression expr)
        {
            com.elrevia.velbero.apt.AptExpression[]
                initializers = expr.getInitializers();
            ((com.elrevia.velbero.@internal.apt.AptExpressionImpl) expr).setBits(16);
            for (int index = 0; index < initializers.Length; index++)
            {
                com.elrevia.velbero.dataflow.flowgraph.IVal
                    value = translate(initializers[index], true, null, null);
                // Only temps have a source tuple to mark. Constants and user variables are left as
                // they are.
                if (value is TempVariable)
                {
                    TempVariable temp = (TempVariable) value;
                    com.elrevia.velbero.@internal.dataflow.tuples.Tuple
                        source = (com.elrevia.velbero.@internal.dataflow.tuples.Tuple) temp.sourceTuple();
                    source.setAsUsed();
                }
                ((com.elrevia.velbero.@internal.apt.AptExpressionImpl) initializers[index]).setBits(16);
            }
            return
                vt.pseudo(expr.getType());
        }

        /// <summary>
        /// The length of each dimension an initializer gives its array: the count of its elements,
        /// then of its first element's while that is an initializer too ({{1, 2, 3}, {4, 5, 6}}
        /// gives 2 and 3).
        /// </summary>
        private static
            com.elrevia.velbero.dataflow.flowgraph.IVal[] initializerSizes(
                com.elrevia.velbero.apt.AptArrayInitializerExpression expr)
        {
            System.Collections.ArrayList sizes = new System.Collections.ArrayList();
            for (com.elrevia.velbero.apt.AptExpression e = expr; e is com.elrevia.velbero.apt.AptArrayInitializerExpression; )
            {
                com.elrevia.velbero.apt.AptExpression[] elements = ((com.elrevia.velbero.apt.AptArrayInitializerExpression) e).getInitializers();
                sizes.Add(new com.elrevia.velbero.@internal.dataflow.values.I4Constant(elements.Length));
                e = elements.Length != 0 ? elements[0] : null;
            }
            return (com.elrevia.velbero.dataflow.flowgraph.IVal[]) sizes.ToArray(typeof(com.elrevia.velbero.dataflow.flowgraph.IVal));
        }

        /// <summary>
        /// Stores each element into arr. For element i, the element is translated first, then an
        /// IndexingTuple of arr at I4Constant(i) with its own temp, and then an AssignmentTuple of
        /// the element value into that temp. For example, {7, 8} gives slot 0 assigned 7 and then
        /// slot 1 assigned 8.
        /// </summary>
        private
            void translateArrayInitializer(com.elrevia.velbero.apt.AptArrayInitializerExpression expr,
                com.elrevia.velbero.dataflow.flowgraph.IVal arr)
        {
            com.elrevia.velbero.apt.AptExpression[]
                initializers = expr.getInitializers();
            ((com.elrevia.velbero.@internal.apt.AptExpressionImpl) expr).setBits(16);
            for (int index = 0; index < initializers.Length; index++)
            {
                com.elrevia.velbero.dataflow.flowgraph.IVal
                    value = translate(initializers[index], true, null, null);
                // The IndexingTuple is linked after whatever the element's translation left in
                // linkAfter, so each element's value is computed before its slot is addressed.
                com.elrevia.velbero.@internal.dataflow.tuples.IndexingTuple
                    element =
                        new com.elrevia.velbero.@internal.dataflow.tuples.IndexingTuple(arr,
                            new com.elrevia.velbero.@internal.dataflow.values.I4Constant(index), linkAfter, initializers[index]);
                com.elrevia.velbero.dataflow.flowgraph.IVar
                    elementVar = setupResultTemp(element);
                // The assignment is linked after the IndexingTuple, and linkAfter then moves to
                // it, so the next element's tuples follow this store.
                com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple
                    assignment = new com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple(elementVar, value, element,
                        initializers[index]);
                linkAfter = assignment;
            }
        }

        /// <summary>
        /// Creates a temp typed by the tuple's backEndType, with the tuple recorded as its source,
        /// and makes it the tuple's result. Nearly every translator uses it for its result value.
        /// </summary>
        private
            com.elrevia.velbero.dataflow.flowgraph.ITempVariable setupResultTemp(
                com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple exprTuple)
        {
            com.elrevia.velbero.dataflow.flowgraph.ITempVariable
                temp = vt.addTempVariable(exprTuple.backEndType(), exprTuple);
            exprTuple.setResultVar(temp);
            return temp;
        }

        /// <summary>
        /// Gives the last tuple emitted so far. Callers read it after translate to know where to
        /// link the next statement.
        /// </summary>
        public com.elrevia.velbero.dataflow.flowgraph.ITuple getLinkAfter()
        {
            return linkAfter;
        }

        /// <summary>
        /// linkAfter is the chain point after which the first translated tuple is linked. The
        /// kind-name table is not set here.
        /// </summary>
        public APT_Expr_Translator(APT_Stmt_Translator stmtTrans,
            ValueTable vt, com.elrevia.velbero.dataflow.flowgraph.ITuple linkAfter)
        {
            this.vt = vt;
            this.stmtTrans = stmtTrans;
            this.linkAfter = linkAfter;
        }
    }
}
