/*
 * Maps a primary expression to a Resolution based on the expression's kind. Kind 21 is handed to
 * resolveKind21, and in the code as written both that path and every other kind yield a
 * ResolutionError.
 */
using com.elrevia.sci.csharp.resolution;
using com.tormera.openapi.sci;
namespace com.elrevia.sci.csharp
{
	public class PrimaryExpressionResolver
	{
		private SciExpression expression;

		private SciScope containingScope;

		private SciTypeFactory typeFactory;

		public PrimaryExpressionResolver(SciExpression expresion, SciScope containingScope, SciTypeFactory typeFactory)
		{
			this.expression = expresion;
			this.containingScope = containingScope;
			this.typeFactory = typeFactory;
		}
		public virtual Resolution resolve()
		{
			int kind = this.expression.getKind();
			if (kind != 21)
			{
			}
			else
			{
				return this.resolveKind21();
			}
			return new ResolutionError();
		}
		private Resolution resolveKind21()
		{
			return new ResolutionError();
		}
	}
}
