/*
 * Represents a catch clause made of a parameter variable and a compound body, built with the fixed
 * kind 15. visitChildren walks the parameter as a declaration before the body as a statement.
 */
using System;

using AptVariable = com.elrevia.velbero.apt.AptVariable;
using AptCompoundStatement = com.elrevia.velbero.apt.AptCompoundStatement;
using AptCatchClause = com.elrevia.velbero.apt.AptCatchClause;
using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

namespace com.elrevia.velbero.@internal.apt
{
	public class AptCatchClauseImpl : AptObjectWithCachedPosition, AptCatchClause
	{
		public virtual AptVariable getParameter()
		{
			return parameter;
		}

		public virtual AptCompoundStatement getBody()
		{
			return body;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitCatchClause(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitDeclaration(parameter);
			visitor.visitStatement(body);
		}

		/// <summary>
		/// Neither the parameter nor the body is checked for null. Both are stored as given and
		/// returned unchanged by the getters.
		/// </summary>
		public AptCatchClauseImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptVariable parameter, AptCompoundStatement body):base(sourceAccessor, 15, ast)
		{
			this.parameter = parameter;
			this.body = body;
		}

		private AptVariable parameter;
		private AptCompoundStatement body;
	}
}
