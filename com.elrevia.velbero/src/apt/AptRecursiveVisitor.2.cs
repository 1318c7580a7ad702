/*
 * Each non-null node is first given to the optional target visitor, then walked into through
 * visitChildren with this same walker.
 */
namespace com.elrevia.velbero.apt
{
	public class AptRecursiveVisitor : AptVisitor
	{
		private AptVisitor targetVisitor;

		public AptRecursiveVisitor(AptVisitor visitor) : this()
		{
			targetVisitor = visitor;
		}
		
		public AptRecursiveVisitor() : base()
		{
			targetVisitor = null;
		}
		
		public override void visit(AptObject _object)
		{
			if (_object != null)
			{
				// With no target, the walk still recurses through the children, but nothing acts
				// on the nodes.
				if (targetVisitor != null)
					_object.visit(targetVisitor);
				_object.visitChildren(this);
			}
		}
	}
}
