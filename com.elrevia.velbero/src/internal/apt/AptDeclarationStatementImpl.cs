/*
 * Statement node holding an ordered list of local declarations. addDeclarations can extend the
 * list later, and visitors receive the whole array at once.
 */
using System;
using com.elrevia.velbero.apt;
using Object = System.Object;

namespace com.elrevia.velbero.@internal.apt
{

	/// <summary>
	/// Description of a declaration statement.  This captures an ordered list of 
	/// local variable declarations. For example: 	int x = 10, y = 20, z = 30; 
	/// </summary>
	public class AptDeclarationStatementImpl : AptStatementImpl, AptDeclarationStatement
	{

		private AptDeclaration[] declarations;

		public virtual void addDeclarations(AptDeclaration[] extraDecls)
		{
			// When declarations already exist, a new array holds the old ones first and then the
			// extras; for example, 2 plus 1 gives 3 in that order. extraDecls must not be null
			// here.
			if (declarations != null && declarations.Length > 0)
			{
				AptDeclaration[] newDecls = new AptDeclaration[declarations.Length + extraDecls.Length];
                Array.Copy(declarations, 0, newDecls, 0, declarations.Length);
                Array.Copy(extraDecls, 0, newDecls, declarations.Length, extraDecls.Length);

				declarations = newDecls;
			}
			else
			{
				// When there are none, the given array itself is stored, not a copy, so later
				// changes the caller makes to it show through.
				declarations = extraDecls;
			}
		}

		public AptDeclarationStatementImpl(AptSourceAccessor sourceAccessor, Object ast, AptDeclaration[] declarations) : base(sourceAccessor, 20, ast)
		{
			this.declarations = declarations;
		}
		public virtual AptDeclaration[] getDeclarations()
		{
			return declarations;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitDeclarationStatement(this);
		}
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visitDeclarations(declarations);
		}
	}
}
