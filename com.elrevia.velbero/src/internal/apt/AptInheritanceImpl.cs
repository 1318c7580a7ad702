/*
 * Represents an inheritance link whose getInheritedClass resolves the base class reference on each
 * call; analyze is left empty, so the analyzer is never invoked for this node.
 */
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptInheritance;")]
	public class AptInheritanceImpl : AptDeclarationImpl, com.elrevia.velbero.apt.AptInheritance
	{
		private AptClassReference baseClass;
		public AptInheritanceImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptModifier[] modifiers, AptClassReference baseClass) : base(sourceAccessor, AptObject.INHERITANCE_DECLARATION, ast, new AptAttribute[0], modifiers)
		{
			this.baseClass = baseClass;
		}
		public virtual AptClass getInheritedClass()
		{
			return baseClass.getClassDeclaration();
		}
		public override void  analyze(com.elrevia.velbero.apt.AptAnalyzer analyzer)
		{
		}
	}
}
