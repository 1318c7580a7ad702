/*
 * A loop statement exposes initializer and update statement arrays and a body. It also has
 * separate condition, precondition and postcondition expressions and three flags: forever,
 * executed-once and zero-iteration loops.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.apt
{
    [JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
    [JavaInterface]
    public interface AptLoopStatement : AptStatement
    {
        AptStatement[] getInitializers();

        AptExpression getCondition();

        AptExpression getPreCondition();

        AptExpression getPostCondition();

        AptStatement[] getUpdateStatements();

        AptStatement getBody();

        bool isForeverLoop();

        bool isExecutedOnceLoop();

        bool isZeroIterationsLoop();
    }
}
