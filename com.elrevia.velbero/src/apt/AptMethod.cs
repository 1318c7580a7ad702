/*
 * A method declaration exposes all and declared exceptions, parameters, return type, body, a
 * signature string, and precondition and postcondition expressions. It also has role tests such as
 * isConstructor or isGetter. The override relation comes in four forms: getOverridden and
 * getOverriders, each with a Closure variant.
 */
using com.ms.vjsharp.cor;
using com.elrevia.velbero.dataflow;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptDeclaration;")]
    [JavaInterface]
    public interface AptMethod : AptDeclaration
    {
        AptClass[] getExceptions();

        AptClass[] getDeclaredExceptions();

        AptVariable[] getParameters();

        AptType getReturnType();

        AptCompoundStatement getBody();

        string getSignature();

        AptExpression[] getPreconditions();

        AptExpression[] getPostconditions();

        bool isConstructor();

        bool isDestructor();

        bool isInitializer();

        bool isGetter();

        bool isSetter();

        bool isDelegate();

        bool hasSideEffect();

        AptMethod[] getOverridden();

        AptMethod[] getOverriddenClosure();

        AptMethod[] getOverriders();

        AptMethod[] getOverridersClosure();

        AptAttribute[] getReturnAttributes();

        AptConstructorInvocationExpression getConstructorInvocation();

        AptMethod[] getAlwaysCalledMethods();

        /// <summary>
        /// IKnownMethod comes from the com.elrevia.velbero.dataflow namespace, which is the only
        /// use of that using directive in this file.
        /// </summary>
        IKnownMethod getKnownInfo();
    }
}
