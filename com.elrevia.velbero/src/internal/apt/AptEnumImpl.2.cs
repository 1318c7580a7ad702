/*
 * Represents an enum declaration whose constants are held as variables. Analysis and visiting
 * dispatch to the enum-specific hooks. Child traversal visits the inherited modifiers and
 * attributes first and then the constants through visitDeclarations.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptEnum;")]
	public class AptEnumImpl : AptDeclarationImpl, AptEnum
	{
		private AptVariable[] constants;
		public virtual AptVariable[] getConstants()
		{
			return constants;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitEnum(this);
		}

		public override void analyze(AptAnalyzer analyzer)
		{
			analyzer.analyzeEnum(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			base.visitChildren(visitor);
			visitor.visitDeclarations(constants);
		}

		public AptEnumImpl(System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptVariable[] constants)
			: base(AptKind.Enum, ast, attributes, modifiers)
		{
			this.constants = constants;
		}

	}
}
