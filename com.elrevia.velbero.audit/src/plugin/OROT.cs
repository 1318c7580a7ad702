/*
 * Checks that the operator methods of a class come in matching pairs: EQUAL with NOT_EQUAL, ADD
 * with ASSIGN_ADD, SUB with ASSIGN_SUB, and NEW with DELETE. visitClass classifies each operator
 * through operatorsMap. For each enabled pair it looks among the class's other operators for one
 * of the counterpart kind with a matching signature. A missing counterpart is reported on the
 * operator, with a message key naming the missing kind.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using java.util;

namespace com.elrevia.velbero.audit.plugin
{

    /// <summary>
    /// Violation of symmetry in operator's signature
    /// </summary>
    public class OROT : AuditRuleImpl
    {
        /// <summary>
        /// Switches for the four pairs, set in setParameters; EQUAL and NOT_EQUAL share checkEqual,
        /// and NEW and DELETE share checkNew.
        /// </summary>
        private bool checkEqual;
        private bool checkAdd;
        private bool checkSub;
        private bool checkNew;


        public OROT() : base(DECLARATION_GRP)
        {
        }

        // Значения параметров
        public override void setParameters(IParameterRegistry registry)
        {
            // Every check is off unless its registry parameter is true.
            checkEqual = registry.getBooleanValue("check-equal", false);
            checkAdd = registry.getBooleanValue("check-add", false);
            checkSub = registry.getBooleanValue("check-sub", false);
            checkNew = registry.getBooleanValue("check-new", false);
        }

        /// <summary>
        /// Operator kinds stored as values in operatorsMap; getOperatorKind returns -1 for names
        /// not in it.
        /// </summary>
        private const int EQUAL = 0;
        private const int NOT_EQUAL = 1;
        private const int ADD = 2;
        private const int ASSIGN_ADD = 3;
        private const int SUB = 4;
        private const int ASSIGN_SUB = 5;
        private const int NEW = 6;
        private const int DELETE = 7;
        /// <summary>
        /// Maps operator method names to boxed kind constants.
        /// </summary>
        private static HashMap operatorsMap = newOperatorsMap();

        private static HashMap newOperatorsMap()
        {
            HashMap map = new HashMap();
            map.put("operator==", new java.lang.Integer(EQUAL));
            map.put("operator!=", new java.lang.Integer(NOT_EQUAL));
            map.put("operator+", new java.lang.Integer(ADD));
            map.put("operator+=", new java.lang.Integer(ASSIGN_ADD));
            map.put("operator-", new java.lang.Integer(SUB));
            map.put("operator-=", new java.lang.Integer(ASSIGN_SUB));
            map.put("operator new", new java.lang.Integer(NEW));
            map.put("operator delete", new java.lang.Integer(DELETE));
            return map;
        }

        public override void visitClass(AptClass type)
        {
            AptMethod[] methods = type.getMethods();
            for (int j = 0; j < methods.Length; j++)
            {
                AptMethod method = methods[j];
                if (!method.isOperator())
                    continue;
                int kind = getOperatorKind(method);
                if (kind == -1)
                    continue;
                switch (kind)
                {
                    case EQUAL:
                        // Both members of a pair are checked independently, so a lone EQUAL gets
                        // one message and a lone NOT_EQUAL gets another.
                        if (checkEqual && !findPair(methods, method, NOT_EQUAL))
                            message(method, "AuditOROT.NOT_EQUAL", new object[0]);
                        break;
                    case NOT_EQUAL:
                        if (checkEqual && !findPair(methods, method, EQUAL))
                            message(method, "AuditOROT.EQUAL", new object[0]);
                        break;
                    case ADD:
                        if (checkAdd && !findPair(methods, method, ASSIGN_ADD))
                            message(method, "AuditOROT.ASSIGN_ADD", new object[0]);
                        break;
                    case ASSIGN_ADD:
                        if (checkAdd && !findPair(methods, method, ADD))
                            message(method, "AuditOROT.ADD", new object[0]);
                        break;
                    case SUB:
                        if (checkSub && !findPair(methods, method, ASSIGN_SUB))
                            message(method, "AuditOROT.ASSIGN_SUB", new object[0]);
                        break;
                    case ASSIGN_SUB:
                        if (checkSub && !findPair(methods, method, SUB))
                            message(method, "AuditOROT.SUB", new object[0]);
                        break;
                    case NEW:
                        if (checkNew && !findPair(methods, method, DELETE))
                            message(method, "AuditOROT.DELETE", new object[0]);
                        break;
                    case DELETE:
                        if (checkNew && !findPair(methods, method, NEW))
                            message(method, "AuditOROT.NEW", new object[0]);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as another operator method of the class matches, skipping the
        /// operator itself and all non-operators.
        /// </summary>
        private bool findPair(AptMethod[] methods, AptMethod @operator, int kind)
        {
            for (int i = 0; i < methods.Length; i++)
            {
                AptMethod other = methods[i];
                if (@operator == other || !other.isOperator())
                    continue;
                if (compareSignature(@operator, other, kind))
                    return true;
            }
            return false;
        }

        private int getOperatorKind(AptMethod @operator)
        {
            // The method name is the map key; a result of -1 makes visitClass skip the method.
            java.lang.Integer index = (java.lang.Integer)operatorsMap.get(@operator.getName());
            if (index == null)
                return -1;
            return index.intValue();
        }

        /// <summary>
        /// Matches when pair has the wanted kind, the same parameter count and a compatible first
        /// parameter; later parameters are not compared. For NEW and DELETE the first parameter is
        /// the size or the pointer, so the one after it is compared instead.
        /// </summary>
        private bool compareSignature(AptMethod @operator, AptMethod pair, int kind)
        {
            if (getOperatorKind(pair) == kind)
            {
                AptVariable[] vars1 = @operator.getParameters();
                AptVariable[] vars2 = pair.getParameters();
                if (vars1.Length == vars2.Length)
                {
                    int first = (kind == NEW || kind == DELETE) ? 1 : 0;
                    // Two operators with no parameter to compare always match.
                    if (vars1.Length <= first) return true;
                    AptType type1 = vars1[first].getType();
                    AptType type2 = vars2[first].getType();
                    // One pointer level is stripped, so a pointer to a class matches that class
                    // itself.
                    if (type1.isPointer())
                        type1 = type1.getElementType();
                    if (type2.isPointer())
                        type2 = type2.getElementType();
                    AptClass class1 = type1.getReferencedClass();
                    AptClass class2 = type2.getReferencedClass();
                    // When both sides refer to classes they must be the same class; otherwise both
                    // must be built-in types of the same kind.
                    if (class1 != null && class2 != null)
                        return class1 == class2;
                    return type1.isBuitlinType() && type2.isBuitlinType() 
                        && type1.getKind() == type2.getKind();
                }
            }
            return false;
        }
    }
}
