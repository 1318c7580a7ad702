/*
 * Core expression contract. It covers the static, explicit and runtime types, an AptValueDomain
 * and the referenced declaration and variable. It also covers operands and flags for constness,
 * use, side effects, checking, by-ref passing and lvalue status.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
    [JavaInterface]
    public interface AptExpression : AptObject
    {
        AptType getType();

        AptType getExplicitType();

        AptType getRuntimeType();

        AptValueDomain getDomain();

        AptDeclaration getReferencedDeclaration();

        AptVariable getReferencedVariable();

        AptExpression[] getOperands();

        bool isConstant();

        bool isUsed();

        bool hasSideEffect();

        bool isChecked();

        bool isPassedByRef();

        bool isLValue();

        int getAutoDereference();

        /// <summary>
        /// Returns a java.lang.Boolean object rather than a bool, so a caller has to allow for a
        /// null result.
        /// </summary>
        java.lang.Boolean overflow();

        object getAuditSpecificDomain(java.lang.Class cls);

        int getNumberOfParentheses();
    }
}
