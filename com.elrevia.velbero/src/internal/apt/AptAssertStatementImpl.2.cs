using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type denotes an assert statement.
    /// This node has two child expressions, one denoting the asserted
    /// condition and one denoting the argument. This node also
    /// belongs to the JSUB steering flow.  The second argument may be
    /// null if the assertion statd does not include a second
    /// parameter.</summary>

    public class AptAssertStatementImpl
        : AptStatementImpl, AptAssertStatement
    {

        /// <summary>The expression that denotes the condition to be
        /// asserted.</summary>

        private AptExpression condition;

        /// <summary>The expression that denotes the object to be
        /// thrown in the case of a failed assert statement of null,
        /// when no such object is present.</summary>

        private AptExpression argument;

        /// <summary>The method that represents the selected
        /// AssertionError constructor method.</summary>

        private AptMethod assertionErrorConstructor;

        /// <summary>
        /// Gets the asserted condition.
        /// </summary>
        public virtual AptExpression getCondition()
        {
            return condition;
        }

        /// <summary>
        /// May be null when the assert has no second operand.
        /// </summary>
        public virtual AptExpression getArgument()
        {
            return argument;
        }

        /// <summary>
        /// Gets the selected AssertionError constructor, which is not a child and is not visited.
        /// </summary>
        public virtual AptMethod getAssertionErrorConstructor()
        {
            return assertionErrorConstructor;
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitAssertStatement(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // The condition is visited before the argument; a null argument is passed on to the
            // visitor.
            visitor.visitExpression(condition);
            visitor.visitExpression(argument);
        }

        public AptAssertStatementImpl(Object ast, AptExpression condition,
                                      AptExpression argument,
                                      AptMethod constructor)
            : base(AptKind.ASSERT_SATEMENT, ast)
        {
            this.condition = condition;
            this.argument = argument;
            this.assertionErrorConstructor = constructor;
        }

    } // end of class AptAssertStatementImpl

}
