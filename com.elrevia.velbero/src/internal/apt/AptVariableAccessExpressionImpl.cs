/*
 * Represents an access to a variable, optionally through a base expression. Every declaration and
 * variable lookup goes through getVariable, which asks varRef, so varRef must be set for those
 * calls and for Equals and GetHashCode. Visitors enter through visit and descend only into the
 * base expression.
 */
using System;
using com.elrevia.velbero.apt;
namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptVariableAccessExpression;")]
	public class AptVariableAccessExpressionImpl : AptExpressionImpl, AptVariableAccessExpression
	{
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AptVariableReference varRef;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AptExpression @base;
		public virtual AptExpression getReference()
		{
			return @base;
		}
		public virtual AptVariable getVariable()
		{
			return varRef.getVariable();
		}
		public override AptDeclaration getReferencedDeclaration()
		{
			return getVariable();
		}
		public override AptVariable getReferencedVariable()
		{
			return getVariable();
		}
		public override bool isConstant()
		{
			AptVariable aptVariable = this.getVariable();
			// A reference that resolves to no variable counts as not constant instead of throwing.
			return aptVariable != null && aptVariable.isConst();
		}
		public override void visit(AptVisitor visitor)
		{
			visitor.visitVariableAccessExpression(this);
		}
		public override void visitChildren(AptVisitor visitor)
		{
			// The base is the only child here; the variable is reached through varRef and is not
			// walked. The base may be null.
			visitor.visit(@base);
		}
		public AptVariableAccessExpressionImpl(AptSourceAccessor sourceAccessor, int kind, object ast, AptType type, AptExpression @base, AptVariableReference varRef) : base(sourceAccessor, kind, ast, type)
		{
			this.varRef = varRef;
			this.@base = @base;
		}
        public override bool Equals(object o)
		{
			if (o is AptVariableAccessExpressionImpl)
			{
				AptVariableAccessExpressionImpl aptVariableAccessExpressionImpl = (AptVariableAccessExpressionImpl)o;
				// Two bases match when both are null or when this base equals the other one.
				return this.kind == aptVariableAccessExpressionImpl.getKind() && this.varRef.Equals(aptVariableAccessExpressionImpl.varRef) && ((this.@base == null && aptVariableAccessExpressionImpl.@base == null) || (this.@base != null && this.@base.Equals(aptVariableAccessExpressionImpl.@base)));
			}
			return false;
		}
        public override int GetHashCode()
		{
			// Uses the same three fields as Equals, so equal accesses hash alike; a null base
			// contributes 0.
			return this.kind ^ this.varRef.GetHashCode() ^ ((this.@base == null) ? 0 : this.@base.GetHashCode());
		}
		public virtual bool isSelfVariable()
		{
			// True only for kind 139 with either no base or a self expression as the base.
			return this.kind == AptObject.FIELD_ACCESS_EXPRESSION && (this.@base == null || this.@base is AptSelfExpression);
		}
	}
}
