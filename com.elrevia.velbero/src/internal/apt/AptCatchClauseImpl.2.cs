using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

    /// <summary>A node of this type represents a catch clause of a
    /// try statement. It has one child statement representing its
    /// body.  The parameter is the declaration of the (only)
    /// exception caught by this clause.</summary>

    public class AptCatchClauseImpl : AptObjectImpl, AptCatchClause
    {

        /// <summary>The parameter of the catch clause, which is
        /// a variable.</summary>

        private AptVariable parameter;

        /// <summary>The body of this catch clause.</summary>

        private AptCompoundStatement body;


        public virtual AptVariable getParameter()
        {
            return parameter;
        }

        public virtual AptCompoundStatement getBody()
        {
            return this.body;
        }

        /// <summary>required by JavaImplementation support</summary>

        public override void visit(AptVisitor visitor)
        {
            visitor.visitCatchClause(this);
        }

        public override void visitChildren(AptVisitor visitor)
        {
            // The parameter is visited as a declaration before the body.
            visitor.visitDeclaration(parameter);
            visitor.visitStatement(body);
        }

        public AptCatchClauseImpl(Object ast,
                                  AptVariable parameter,
                                  AptCompoundStatement body)
            : base(AptKind.CATCHCLAUSE, ast)
        {
            this.parameter = parameter;
            this.body = body;
        }

    } // end of class AptCatchClauseImpl

}
