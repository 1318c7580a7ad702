/*
 * Represents an expression that names a declaration directly through a declaration reference, with
 * no qualifying expression, so getReference always returns null. The referenced declaration is
 * resolved through the stored reference on each call. Equality and hashing compare the node kind
 * and the reference, not object identity.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptAccessExpression;")]
	public class AptDeclarationAccessExpressionImpl : AptExpressionImpl, AptAccessExpression
	{
		private AptDeclarationReference declarationRef;
		
		public AptDeclarationAccessExpressionImpl(int kind, System.Object ast, AptType type, AptDeclarationReference @ref) 
			: base(kind, ast, type)
		{
			this.declarationRef = @ref;
		}
		
		public virtual AptExpression getReference()
		{
			return null;
		}
		
		public override AptDeclaration getReferencedDeclaration()
		{
			return declarationRef.getDeclaration();
		}
		
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitAccessExpression(this);
		}

        /// <summary>
        /// Two expression types are equal if they represent the same expression semantically
        /// </summary>
        public override bool Equals(Object o)
        {
            if (o is AptDeclarationAccessExpressionImpl)
            {
                AptDeclarationAccessExpressionImpl other = (AptDeclarationAccessExpressionImpl)o;
                // Two nodes match when they have the same kind and equal declaration references.
                // The type and syntax object are not compared, so nodes from different places in
                // source can be equal.
                return
                    this.kind == other.getKind() &&
                    this.declarationRef.Equals(other.declarationRef);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The XOR combines the same two parts that Equals compares, so equal nodes get equal
            // hashes.
            return this.kind ^ this.declarationRef.GetHashCode();
        }
	}
}
