/*
 * Represents a using statement made of an acquired resource object and a body statement. Both are
 * available through getters and are handed to visitors as generic objects.
 */
namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptUsingStatement;")]
	public class AptUsingStatementImpl : AptStatementImpl, com.elrevia.velbero.apt.AptUsingStatement
	{
		private com.elrevia.velbero.apt.AptObject acquired;
		
		private com.elrevia.velbero.apt.AptStatement body;
		
		public AptUsingStatementImpl(object ast, com.elrevia.velbero.apt.AptObject resources, com.elrevia.velbero.apt.AptStatement body) : base(22, ast)
		{
			this.acquired = resources;
			this.body = body;
		}
		
		public virtual com.elrevia.velbero.apt.AptObject getAcquiredResources()
		{
			return ((com.elrevia.velbero.apt.AptObject) acquired);
		}
		
		public virtual com.elrevia.velbero.apt.AptStatement getBody()
		{
			return ((com.elrevia.velbero.apt.AptStatement) body);
		}
		
		public override void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitUsingStatement(this);
		}
		
		public override void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// Both children go through the generic visit rather than visitStatement, and the body
			// is visited before the acquired resources.
			visitor.visit((com.elrevia.velbero.apt.AptObject) body);
			visitor.visit((com.elrevia.velbero.apt.AptObject) acquired);
		}
	}
}
