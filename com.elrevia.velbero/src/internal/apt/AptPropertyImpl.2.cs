/*
 * Represents a property declaration as a variable node that also holds its getter and setter
 * methods. Visiting and analysis are sent to the property-specific callbacks. Child traversal
 * walks the inherited variable parts before the two accessors.
 */
namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptProperty;")]
	public class AptPropertyImpl : AptVariableImpl, com.elrevia.velbero.apt.AptProperty
	{
		private com.elrevia.velbero.apt.AptMethod getter;
		private com.elrevia.velbero.apt.AptMethod setter;

		virtual public com.elrevia.velbero.apt.AptMethod getGetter()
		{
			return ((com.elrevia.velbero.apt.AptMethod)getter);
		}

		virtual public com.elrevia.velbero.apt.AptMethod getSetter()
		{
			return ((com.elrevia.velbero.apt.AptMethod)setter);
		}

		public override void visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitProperty(this);
		}

		public override void analyze(com.elrevia.velbero.apt.AptAnalyzer analyzer)
		{
			analyzer.analyzeProperty(this);
		}

		/// <summary>
		/// The inherited children come first, then the getter, then the setter, so a visitor meets
		/// the accessors after the property's own parts.
		/// </summary>
		public override void visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			base.visitChildren(visitor);
			visitor.visitDeclaration(getter);
			visitor.visitDeclaration(setter);
		}

		public AptPropertyImpl(object ast, com.elrevia.velbero.apt.AptAttribute[] attributes, com.elrevia.velbero.apt.AptModifier[] modifiers, com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.apt.AptMethod getter, com.elrevia.velbero.apt.AptMethod setter) : base(104, ast, attributes, modifiers, type, null, null)
		{
			
			this.getter = getter;
			this.setter = setter;
		}
	}
}
