// Stand-in for the platform's C# front end (com.elrevia.sci.jcparser): the factory through which
// the resolver (com.elrevia.sci.csharp) turns the types it works out back into model type references.
namespace com.elrevia.sci.jcparser
{
	using com.elrevia.sci.csharp;
	using com.tormera.openapi.sci;

	public partial class CSharpTypeFactory : SciTypeFactory
	{
		private static SciType classType(SciObject owner, SciElement referencedElement)
		{
			return referencedElement is SciClass ? owner.getProject().newTypeReference((SciClass)referencedElement) : null;
		}

		private static SciType arrayType(SciObject owner, SciType baseElementType, string dimensions)
		{
			return baseElementType == null || dimensions == null ? null : owner.getProject().newArrayTypeReference(baseElementType, dimensions);
		}

		public virtual SciType newExpressionType(SciExpression expression, SciScope scope, SciElement referencedElement)
		{
			return classType(expression, referencedElement);
		}

		/// <summary>t; where t is a type parameter of the delegate or member called (a generic delegate's TResult), the type the
		/// expression has, or at the name called (also after a dot: Id in Animal.Id(3)), the call has.</summary>
		public virtual SciType newExpressionType(SciExpression expression, SciScope scope, SciType t)
		{
			if (t == null || t.isNull() || t.getReferencedElement() != null)
			{
				return t;
			}
			SciMemberAccessExpression access = expression.getParent() as SciMemberAccessExpression;
			SciExpression called = access != null && access.getMemberExpression() == expression ? access : expression;
			SciFunctionCallExpression call = called.getParent() as SciFunctionCallExpression;
			SciType own = (call != null && call.getFunction() == called ? call : expression).getType();
			return own ?? t;
		}

		public virtual SciType newExpressionTypeArray(SciExpression expression, SciScope scope, SciType baseElementType, string nonArrayTypeReferenceText, string dimensions)
		{
			return arrayType(expression, baseElementType, dimensions);
		}

		public virtual SciType newExpressionTypeArray(SciExpression expression, SciType arraySciType)
		{
			return arraySciType;
		}

		public virtual SciType newVariableType(SciVariable variable, SciElement referencedElement)
		{
			return classType(variable, referencedElement);
		}

		public virtual SciType newVariableTypeArray(SciVariable variable, SciType baseElementType, string nonArrayTypeReferenceText, string dimensions)
		{
			return arrayType(variable, baseElementType, dimensions);
		}

		public virtual SciType newVariableTypeArray(SciVariable variable, SciType arraySciType)
		{
			return arraySciType;
		}

		public virtual SciType newVoidType(SciScope containingScope)
		{
			SciClass v = containingScope.getProject().findKnownClass("System.Void");
			return v == null ? null : containingScope.getProject().newTypeReference(v);
		}
	}
}
