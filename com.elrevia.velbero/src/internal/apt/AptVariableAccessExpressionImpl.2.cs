/*
 * Represents an expression that reads a variable, optionally through a base expression. The
 * variable is resolved on demand through the stored variable reference, and the
 * referenced-declaration, referenced-variable and constant checks all go through getVariable.
 * Equality and hashing combine kind, variable reference and base, so two separately built accesses
 * to the same variable compare equal.
 */
using System;
using com.ms.vjsharp.lang;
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
			AptVariable var = getVariable();
			// A reference that resolves to null is never constant; otherwise the declaration's own
			// const flag decides.
			return (var != null && ((AptDeclaration)var).isConst());
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitVariableAccessExpression((AptVariableAccessExpression)this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			// Only the base is visited as a child; the variable reference itself is not traversed.
			visitor.visit((AptObject)this.@base);
		}

		public AptVariableAccessExpressionImpl(int kind, object ast, AptType type, AptExpression @base, AptVariableReference varRef):base(kind, ast, type)
		{
			this.varRef = varRef;
			this.@base = @base;
		}

		public override bool Equals(object o)
		{
			if (o is AptVariableAccessExpressionImpl)
			{
				AptVariableAccessExpressionImpl e = (AptVariableAccessExpressionImpl)o;
				// The base is compared null-safely, but varRef.Equals is called directly, so
				// varRef must be non-null here.
				return ((kind == e.getKind()) && varRef.Equals(e.varRef) && ((@base == null && e.@base == null) || ((@base != null) && @base.Equals(e.@base))));
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Hashes the same three parts that Equals compares, with a null base contributing 0,
			// so equal accesses get equal hashes.
			return (kind ^ varRef.GetHashCode() ^ (@base == null ? 0 : @base.GetHashCode()));
		}

		public virtual bool isSelfVariable()
		{
			// Any base expression makes this false, even when the kind matches.
			return (kind == 74 && @base == null);
		}
	}
}
