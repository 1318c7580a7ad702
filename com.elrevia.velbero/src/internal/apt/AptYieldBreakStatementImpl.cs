/*
 * A yield break is modeled as a return statement that carries no value expression.
 */
namespace com.elrevia.velbero.@internal.apt
{
	public class AptYieldBreakStatementImpl : AptReturnStatementImpl
	{
		public AptYieldBreakStatementImpl(AptSourceAccessor sourceAccessor, object ast) : base(sourceAccessor, ast, null)
		{
		}
	}
}
